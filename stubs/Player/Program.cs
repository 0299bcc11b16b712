// The host's part of the engine stand-in: builds the named scene, feeds the input given on the
// command line, runs frames and prints the scene loads, what the game logs and the GUI draw list.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
    const string Usage = "usage: Player [scene] [--frames N] [--every N] [--prefs FILE] [--click x,y@F] [--rclick x,y@F]\n"
        + "  [--drag x,y>x,y@F-G] [--key Name@F] [--hold Name@F-G] [--type text@F] [--tilt t@F-G] [--swipe x,y>x,y@F-G]\n"
        + "Positions are in screen pixels from the top left (1024 x 600); F and G are frame numbers (50 a second).";

    static int Main(string[] args)
    {
        string scene = null, prefs = "PlayerPrefs.txt";
        int frames = 300, every = 0;
        var input = new InputScript();
        try
        {
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                if (!arg.StartsWith("--")) { scene = arg; continue; }
                if (i + 1 >= args.Length) throw new FormatException(arg + " needs a value");
                string value = args[++i];
                switch (arg)
                {
                    case "--frames": frames = int.Parse(value); break;
                    case "--every": every = int.Parse(value); break;
                    case "--prefs": prefs = value; break;
                    default: input.Add(arg.Substring(2), value); break;
                }
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
        {
            System.Console.Error.WriteLine(e.Message);
            System.Console.Error.WriteLine(Usage);
            return 2;
        }

        Scenes.Register();
        if (scene != null && !Host.SceneNames.Contains(scene))
        {
            System.Console.Error.WriteLine("No scene named " + scene + "; scenes: " + string.Join(", ", Host.SceneNames));
            return 2;
        }
        PlayerPrefs.FilePath = prefs;
        Host.Echo = true;
        Host.LoadScene(scene ?? Host.SceneNames.First());
        for (int frame = 1; frame <= frames; frame++)
        {
            input.Apply(frame);
            Host.Frame();
            if (every > 0 && frame % every == 0 && frame < frames) PrintDraws(frame);
        }
        PrintDraws(frames);
        return Host.Exceptions.Count == 0 ? 0 : 1;
    }

    static void PrintDraws(int frame)
    {
        System.Console.WriteLine("-- frame " + frame + " (" + (frame * 0.02f).ToString("0.00", CultureInfo.InvariantCulture) + " s) draws:");
        foreach (var line in Host.DrawList) System.Console.WriteLine("  " + line);
    }
}

/// <summary>The input given on the command line, fed to the engine frame by frame.</summary>
class InputScript
{
    readonly List<KeyValuePair<int, Action>> steps = new List<KeyValuePair<int, Action>>();

    void At(int frame, Action step) { steps.Add(new KeyValuePair<int, Action>(frame, step)); }

    public void Apply(int frame)
    {
        foreach (var step in steps.Where(s => s.Key == frame)) step.Value();
    }

    public void Add(string kind, string value)
    {
        int at = value.LastIndexOf('@');
        if (at < 0) throw new FormatException("--" + kind + " " + value + ": missing @frame");
        string what = value.Substring(0, at);
        string[] frames = value.Substring(at + 1).Split('-');
        int first = int.Parse(frames[0]), last = frames.Length > 1 ? int.Parse(frames[1]) : first + 1;
        switch (kind)
        {
            case "click":
            case "rclick":
                Vector2 p = Point(what);
                int button = kind == "click" ? 0 : 1;
                At(first, () => { Input.SetMousePosition(p); Input.SetMouseButton(button, true); });
                At(first + 1, () => Input.SetMouseButton(button, false));
                break;
            case "drag":
                Move(what, first, last, (pos, f) =>
                {
                    Input.SetMousePosition(pos);
                    if (f == first) Input.SetMouseButton(0, true);
                    if (f == last) Input.SetMouseButton(0, false);
                });
                break;
            case "swipe":
                Move(what, first, last, (pos, f) => Input.SetTouches(new Touch(0, new Vector2(pos.x, Screen.height - pos.y),
                    f == first ? TouchPhase.Began : f == last ? TouchPhase.Ended : TouchPhase.Moved)));
                At(last + 1, () => Input.SetTouches());
                break;
            case "key":
            case "hold":
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), what);
                At(first, () => Input.SetKey(key, true));
                At(last, () => Input.SetKey(key, false));
                break;
            case "type":
                At(first, () => { foreach (char c in what) Input.TypeCharacter(c); });
                break;
            case "tilt":
                // Held in landscape, a device tilted to steer reads the tilt on its y axis, gravity on the rest.
                float y = float.Parse(what, CultureInfo.InvariantCulture);
                At(first, () => Input.SetAcceleration(new Vector3(0, y, -(float)Math.Sqrt(Math.Max(0, 1 - y * y)))));
                At(last, () => Input.SetAcceleration(new Vector3(0, 0, -1)));
                break;
            default:
                throw new FormatException("unknown option --" + kind);
        }
    }

    /// <summary>From one point to another over the frames, one step a frame.</summary>
    void Move(string what, int first, int last, Action<Vector2, int> step)
    {
        string[] ends = what.Split('>');
        Vector2 from = Point(ends[0]), to = Point(ends[1]);
        for (int f = first; f <= last; f++)
        {
            int frame = f;
            float t = last == first ? 1 : (f - first) / (float)(last - first);
            At(f, () => step(from + (to - from) * t, frame));
        }
    }

    static Vector2 Point(string text)
    {
        string[] xy = text.Split(',');
        return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
    }
}

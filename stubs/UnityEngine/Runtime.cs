// Stand-in for the Unity engine: time, input, screen, application, preferences, resources and logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Time
    {
        /// <summary>Each frame lasts this long, so runs repeat.</summary>
        internal const float FrameTime = 0.02f;

        static float scaledTime, frameDelta, realTime, fixedTime, scale = 1f;
        static bool inFixedStep;

        public static float time { get { return inFixedStep ? fixedTime : scaledTime; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
        /// <summary>
        /// Fixed at 0.02 with no setter, unlike Unity, where fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float realtimeSinceStartup { get { return realTime; } }
        public static float timeScale { get { return scale; } set { scale = value; } }

        internal static void Reset()
        {
            scaledTime = frameDelta = realTime = fixedTime = 0;
            scale = 1f;
            inFixedStep = false;
        }

        internal static void BeginFrame()
        {
            frameDelta = FrameTime * scale;
            scaledTime += frameDelta;
            // Real time moves by the fixed frame length rather than by the wall clock as in Unity,
            // so realtimeSinceStartup comes out the same on every run.
            realTime += FrameTime;
        }

        internal static bool NextFixedStep()
        {
            if (fixedTime + fixedDeltaTime > scaledTime + 1e-5f) return false;
            fixedTime += fixedDeltaTime;
            inFixedStep = true;
            return true;
        }

        internal static void EndFixedStep() { inFixedStep = false; }
    }

    /// <summary>
    /// Only a few of Unity's key codes, with the same numbers as Unity's.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Escape = 27,
        Space = 32,
        A = 97,
        P = 112,
        Z = 122,
        RightArrow = 275,
        LeftArrow = 276,
        RightControl = 305,
        LeftControl = 306,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        /// <summary>For the host, which feeds the touches (position from the bottom left, as the engine's).</summary>
        public Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            this.fingerId = fingerId;
            this.position = position;
            this.phase = phase;
        }

        public int fingerId { get; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        static Vector2 guiMouse;
        static Touch[] touchList = new Touch[0];
        static Vector3 accel;
        static readonly List<Event> events = new List<Event>();

        public static Vector3 acceleration { get { return accel; } }
        public static Vector3 mousePosition { get { return new Vector3(guiMouse.x, Screen.height - guiMouse.y, 0); } }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return touchList.ToArray(); } }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
        public static bool GetMouseButton(int button) { return button < 3 && mouseHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return button < 3 && mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return button < 3 && mouseUp[button]; }

        #region Host members: the host feeds its input before each frame

        public static void SetKey(KeyCode key, bool down)
        {
            if (down == held.Contains(key)) return;
            if (down)
            {
                held.Add(key);
                pressed.Add(key);
            }
            else held.Remove(key);
            events.Add(new Event(down ? EventType.KeyDown : EventType.KeyUp, guiMouse) { keyCode = key });
        }

        /// <summary>A typed character reaches the GUI as a key event carrying it.</summary>
        public static void TypeCharacter(char character)
        {
            events.Add(new Event(EventType.KeyDown, guiMouse) { character = character });
        }

        /// <summary>In GUI coordinates: from the top left of the screen.</summary>
        public static void SetMousePosition(Vector2 guiPosition) { guiMouse = guiPosition; }

        public static void SetMouseButton(int button, bool down)
        {
            if (mouseHeld[button] == down) return;
            mouseHeld[button] = down;
            if (down) mouseDown[button] = true;
            else mouseUp[button] = true;
            events.Add(new Event(down ? EventType.MouseDown : EventType.MouseUp, guiMouse) { button = button });
        }

        public static void SetTouches(params Touch[] touches) { touchList = touches; }

        public static void SetAcceleration(Vector3 acceleration) { accel = acceleration; }

        #endregion

        internal static List<Event> TakeEvents()
        {
            var taken = events.ToList();
            events.Clear();
            return taken;
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            Array.Clear(mouseHeld, 0, 3);
            guiMouse = Vector2.zero;
            touchList = new Touch[0];
            accel = Vector3.zero;
            events.Clear();
        }
    }

    public class TouchScreenKeyboard
    {
        /// <summary>
        /// Ignores the text and gives a keyboard with no state, where Unity opens an on-screen
        /// keyboard holding that text.
        /// </summary>
        public static TouchScreenKeyboard Open(string text) { return new TouchScreenKeyboard(); }
    }

    public sealed class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1024 by 600, whatever the display, unlike Unity, which
        /// reports the real one.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 600; } }
        /// <summary>
        /// Stored only. Unlike Unity, setting it does not change when the device sleeps.
        /// </summary>
        public static int sleepTimeout { get; set; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public sealed class Application
    {
        public static int loadedLevel { get { return Host.LoadedLevel; } }

        /// <summary>The level is loaded at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.RequestLoad(name, null); }
        public static void LoadLevel(int index) { Host.RequestLoad(index, null); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var operation = new AsyncOperation();
            Host.RequestLoad(name, operation);
            return operation;
        }
    }

    /// <summary>
    /// Kept in memory and, once the host names a file, written to it on every change.
    /// </summary>
    public sealed class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>Host member: the file the preferences are read from and written to.</summary>
        public static string FilePath
        {
            get { return file; }
            set
            {
                file = value;
                values.Clear();
                if (file != null && File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
            }
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out var v) ? (int)float.Parse(v, CultureInfo.InvariantCulture) : 0;
        }

        public static float GetFloat(string key)
        {
            return values.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0f;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        static void Set(string key, string value)
        {
            values[key] = value;
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }

        internal static void Reset()
        {
            file = null;
            values.Clear();
        }
    }

    public sealed class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, Func<Object>> factories = new Dictionary<string, Func<Object>>();

        /// <summary>
        /// What the host registered under the name; a name nobody registered loads as a blank texture.
        /// </summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var asset) && asset != null) return asset;
            // Unity returns null for a path with no asset, so code that checks the result for null
            // never sees null here.
            if (factories.TryGetValue(path, out var make)) asset = Host.MakeAsset(make);
            else asset = new Texture2D(path, Texture2D.BlankSize, Texture2D.BlankSize);
            loaded[path] = asset;
            return asset;
        }

        /// <summary>Host member: an asset under a name.</summary>
        public static void Register(string name, Object asset) { loaded[name] = asset; }

        /// <summary>Host member: an asset made on first load; its game objects are prefabs outside the scene.</summary>
        public static void Register(string name, Func<Object> make)
        {
            loaded.Remove(name);
            factories[name] = make;
        }

        internal static void Reset()
        {
            loaded.Clear();
            factories.Clear();
        }
    }

    public sealed class Debug
    {
        public static void Log(object message) { Host.Print("[log] " + message); }
        public static void LogError(object message) { Host.Print("[error] " + message); }
        public static void LogWarning(object message) { Host.Print("[warning] " + message); }
    }
}

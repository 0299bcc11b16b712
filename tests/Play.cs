// Runs the game's scenes under the engine stand-in for the tests, as the host program does.
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>
    /// GameSystem loads the GL line material once, when it is first used: the material is there
    /// from the start, as in the player (some tests use GameSystem before loading a scene).
    /// </summary>
    [ModuleInitializer]
    internal static void LoadLineMaterial()
    {
        Resources.Register("LineMaterialGL", new Material("LineMaterialGL"));
        RuntimeHelpers.RunClassConstructor(typeof(GameSystem).TypeHandle);
    }

    /// <summary>Empties the engine, registers the host's scenes and loads one.</summary>
    public static void Start(string scene)
    {
        Host.Reset();
        // A first run: the stored table and settings are seeded again.
        new PlayerPrefWrapper();
        Scenes.Register();
        Host.LoadScene(scene);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    /// <summary>Presses at a point of the screen (from the top left) for one frame and releases.</summary>
    public static void Click(float x, float y)
    {
        Input.SetMousePosition(new Vector2(x, y));
        Input.SetMouseButton(0, true);
        Host.Frame();
        Input.SetMouseButton(0, false);
        Host.Frame();
    }

    public static bool Logged(string text) { return Host.Logs.Any(l => l.Contains(text)); }

    public static string LoadedScene { get { return Host.SceneNames.ElementAt(Application.loadedLevel); } }
}

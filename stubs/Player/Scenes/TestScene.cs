// The game scene: the follower with the runner under it, the camera, the game system, sound, the
// turn and jump hints, the HUD and the distance notifier. InitilizeGame builds the track from the
// prefabs TrackPrefabs registers.
using UnityEngine;

static class TestScene
{
    public static void Register()
    {
        TrackPrefabs.Register();
        GameMenusArt.Register();
        Resources.Register("GUISkin48", new GUISkin());
        Resources.Register("GUISkin64", new GUISkin());
        Resources.Register("LineMaterialGL", new Material("LineMaterialGL"));
        foreach (string sound in new[] { "music_final", "music_game_over", "can_jet", "can_yaralan1", "can_yaralan2", "can_yaralan3",
            "roket_carp_tas1", "roket_carp_tah1", "roket_carp_met1", "elmas_halka_parla", "boost" })
            Resources.Register(sound, new AudioClip(sound));
    }

    public static void Build()
    {
        var follower = new GameObject("GraphFollower");
        follower.AddComponent<GraphFollower>();
        follower.AddComponent<JetpackController>();
        follower.AddComponent<SphereCollider>().radius = 0.1f;
        follower.AddComponent<Rigidbody>().isKinematic = true;

        // The runner flies 0.4 below the track's points: the diamonds' height, and the low pass of the tunnel's jumps.
        var runner = Child(follower, "SuperCan", new Vector3(0, -0.4f, 0));
        var character = runner.AddComponent<CharacterNode>();
        character.moveAnimation = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0.1f));
        runner.AddComponent<SphereCollider>().radius = 0.3f;
        runner.AddComponent<Rigidbody>().isKinematic = true;
        runner.AddComponent<AudioSource>().playOnAwake = false;
        runner.AddComponent<AudioSource>().playOnAwake = false;
        runner.AddComponent<KeyboardInputController>();
        var rotation = Child(runner, "RotationController", Vector3.zero);
        rotation.transform.localEulerAngles = new Vector3(0, 0, 180);
        rotation.AddComponent<CharacterRotate>();
        var animation = Child(rotation, "supercan_fly", Vector3.zero).AddComponent<Animation>();
        foreach (string clip in new[] { "SuperCanSafeFlight", "leftHit", "rightHit", "MoveUp", "moveDown" })
            animation.AddClip(new AnimationClip(clip, 1f, clip == "SuperCanSafeFlight"));
        animation.Play();
        Child(runner, "RocketEffect", Vector3.zero);
        foreach (string name in new[] { "AfterBurnerLBoost", "AfterBurnerRBoost" })
        {
            var burner = Child(runner, name, new Vector3(name == "AfterBurnerLBoost" ? -0.2f : 0.2f, 0, -0.3f));
            burner.AddComponent<ParticleEmitter>().emit = false;
            burner.AddComponent<AfterBurner>();
        }

        var camera = Child(follower, "Main Camera", new Vector3(0, 1.5f, -5));
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraShaker>();
        camera.AddComponent<PostRenderer>();

        var system = new GameObject("GameSystem");
        system.AddComponent<InitilizeGame>();
        system.AddComponent<InGameMenu>();
        // The game-over panel starts above the screen and its buttons beside it, as its tweens begin.
        system.AddComponent<GameOverMenu>().objectPosition = new Vector2(-200, -500);
        system.AddComponent<ObjectDestroyer>();
        system.AddComponent<TimedDebugTextManager>();
        var hud = system.AddComponent<CharacterHUD>();
        hud.skin = new GUISkin();
        hud.energyPanel = new Texture2D("energy_panel", 320, 120);
        hud.energyName = new Texture2D("energy", 50, 50);
        hud.superCanFaces = new Texture2D[5];
        for (int i = 0; i < hud.superCanFaces.Length; i++)
            hud.superCanFaces[i] = new Texture2D("supercan_face_" + i, 120, 120);

        new GameObject("Sound Manager").AddComponent<SoundController>();
        // The game's music comes from the sound manager; the title music's object has no clip here.
        new GameObject("Music").AddComponent<AudioSource>().playOnAwake = false;

        var turnGUI = new GameObject("TurnGUI");
        turnGUI.AddComponent<LeftTurnGUI>();
        turnGUI.AddComponent<RightTurnGUI>();
        turnGUI.AddComponent<TurnGUIController>();
        new GameObject("JumpGUI").AddComponent<JumpGUIController>();
        new GameObject("DistanceNotifier").AddComponent<DistanceNotifier>();
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }
}

// The story: two pages of four comic panels that zoom in and out in turn, then MainMenu loads.
using UnityEngine;

static class StoryScene
{
    public static void Register()
    {
        Resources.Register("StorySkin", new GUISkin());
        Resources.Register("watch", new AudioClip("watch"));
        Resources.Register("boost", new AudioClip("boost"));
        Resources.Register("button_skip", new Texture2D("button_skip", 128, 64));
        for (int i = 1; i <= 8; i++) Resources.Register("story" + i, new Texture2D("story" + i, 400, 240));
    }

    public static void Build()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Story").AddComponent<StoryTest>();
    }
}

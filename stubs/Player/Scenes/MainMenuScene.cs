// The main menu: its pages are built by MainMenu on GUIManager's root from the skin's styles
// (blank placeholder art of plausible sizes); clicks reach the GUI as taps through MouseGestures.
using UnityEngine;

static class MainMenuScene
{
    public static void Build()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFade>();

        var music = new GameObject("Music").AddComponent<AudioSource>();
        music.clip = new AudioClip("music_title");
        music.loop = true;

        new GameObject("MouseGestures").AddComponent<MouseGestures>();
        new GameObject("ZalmelixApplicationInitializer").AddComponent<ZalmelixApplicationInitializer>();
        new GameObject("MainMenu").AddComponent<MainMenu>().TheSkin = Skin();
    }

    static GUISkin Skin()
    {
        var skin = new GUISkin { name = "MainMenuSkin" };
        skin.customStyles = new[]
        {
            Image("image.Background", 1024, 600),
            Image("image.Logo", 640, 180),
            Image("button.MainPage.Play", 384, 110),
            Image("button.MainPage.ScoreBoard", 384, 110),
            Image("button.MainPage.HowToPlay", 384, 110),
            Image("checkButton.MainPage.Sound", 96, 96),
            Image("button.HowToPlayPage.Back", 128, 64),
            Image("button.HowToPlayPage.Previous", 64, 96),
            Image("button.HowToPlayPage.Next", 64, 96),
            Image("image.HowToPlayPage.1", 800, 480),
            Image("image.HowToPlayPage.2", 800, 480),
            Image("image.HowToPlayPage.3", 800, 480),
            Image("image.HighScorePage.Background", 744, 400),
            new GUIStyle { name = "label.HighScorePage.HighScore" },
        };
        return skin;
    }

    static GUIStyle Image(string name, int width, int height)
    {
        var style = new GUIStyle { name = name };
        style.normal.background = style.hover.background = style.active.background = new Texture2D(name, width, height);
        return style;
    }
}

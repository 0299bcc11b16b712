// The host's scene list: the order gives each scene its level index, the first is the one the
// player starts with. Each builder makes the objects the scene's code looks up, with the values an
// inspector would have set.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("FirmLogo", FirmLogoScene.Build);
        Host.RegisterScene("MainMenu", MainMenuScene.Build);
        Host.RegisterScene("LoadingScreen", LoadingScreenScene.Build);
        Host.RegisterScene("Menu", MenuScene.Build);
        StoryScene.Register();
        Host.RegisterScene("Story", StoryScene.Build);
        TestScene.Register();
        Host.RegisterScene("TestScene", TestScene.Build);
        Host.RegisterScene("ZalmelixExample", ZalmelixExample.Build);
        TutorialScene.Register();
        Host.RegisterScene("Tutorial", TutorialScene.Build);
        Host.RegisterScene("TutorialPanels", TutorialScene.BuildPanels);
    }
}

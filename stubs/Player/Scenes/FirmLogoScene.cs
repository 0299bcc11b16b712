// The firm logo scene: the logo fades in, holds and fades out, then MainMenu loads.
using UnityEngine;

static class FirmLogoScene
{
    public static void Build()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        var logo = new GameObject("FirmLogo");
        var displayer = logo.AddComponent<FirmLogoDisplayer>();
        displayer.FirmLogoName = "ZalmelixLogo";
        displayer.NextSceneName = "MainMenu";
        logo.AddComponent<ZalmelixApplicationInitializer>();
    }
}

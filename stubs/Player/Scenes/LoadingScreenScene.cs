// The loading screen: it loads TestScene in the background.
using UnityEngine;

static class LoadingScreenScene
{
    public static void Build()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
    }
}

// The tutorial. "Tutorial": the game scene's run on the tutorial track (three straight pieces, a
// left turn, a right turn, then the gate), with the tilt hint over the first pieces, the hand
// sliding toward the lit turn button, the tutorial's controller on the touch helper and a jump path
// test riding with the follower. "TutorialPanels": the four tutorial panels zoom in and out in
// turn, then MainMenu loads.
using UnityEngine;

static class TutorialScene
{
    public static void Register()
    {
        for (int i = 1; i <= 4; i++) Resources.Register("tutorial" + i, new Texture2D("tutorial" + i, 400, 240));
    }

    public static void Build()
    {
        TestScene.Build();
        var tutorial = new GameObject("Tutorial");
        tutorial.AddComponent<TutorialController>();
        tutorial.AddComponent<TiltTutorial>();
        tutorial.AddComponent<TurnTutorial>();

        var jumpPathTest = new GameObject("JumpPathTest");
        jumpPathTest.transform.parent = GameObject.Find("GraphFollower").transform;
        jumpPathTest.AddComponent<JumpPathTestMB>();
    }

    public static void BuildPanels()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Tutorial").AddComponent<Tutorial>();
    }
}

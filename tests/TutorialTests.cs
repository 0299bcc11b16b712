/*
 * Exercises the tutorial scenes and the small scene components. Each test starts a scene through
 * Play, steps frames, and reads the host's draw list, log and scene objects. The helpers parse
 * draw lines: LastTexture picks the latest line with a prefix, and X reads its first number. Next
 * walks the track graph from an exit point to the node it touches. xUnit disposes the class
 * instance after each test, so Dispose clears the two static caches between tests.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial (its panels, its run on the tutorial track with the tilt and turn hints, its
/// controller on the touch helper, the jump path test) and the small tools the scenes carry.
/// </summary>
public class TutorialTests : IDisposable
{
    public void Dispose()
    {
        GraphNameSpace.DirectionGroupCache.Clear();
        GraphMaker.PredefinedDecorationTemplates.Clear();
    }

    static string LastTexture(string prefix) { return Host.DrawList.Last(l => l.StartsWith(prefix)); }

    /// <summary>
    /// Splitting on '(' and ',' makes element 1 the first number inside the parentheses, the rect's
    /// x: "Label Hand (400,300,…" gives 400. Invariant culture parses '.' decimals on any locale.
    /// </summary>
    static float X(string drawLine) { return float.Parse(drawLine.Split('(', ',')[1], System.Globalization.CultureInfo.InvariantCulture); }

    /// <summary>
    /// One step along the track: from an exit point to the node owning the enter point it contacts.
    /// </summary>
    static GraphNode Next(GraphExitPoint exit) { return exit.ContactedEnterPoint.Node; }

    [Fact]
    public void ThePanelsZoomInAndOutInTurnThenTheMainMenuLoads()
    {
        Play.Start("TutorialPanels");
        Play.Frames(100);
        // The third number of the drawn rect is its width. It is 713 with the first panel zoomed
        // in, and 36 a hundred frames later as it zooms out.
        Assert.StartsWith("Texture tutorial1 (132,80,713", LastTexture("Texture"));
        Play.Frames(100);
        Assert.StartsWith("Texture tutorial1 (132,80,36", LastTexture("Texture"));
        Play.Frames(100);
        Assert.StartsWith("Texture tutorial2 ", LastTexture("Texture"));
        Play.Frames(700);
        // The whole run takes about 1000 frames (100 + 100 + 100 + 700) before MainMenu loads.
        Assert.Equal("MainMenu", Play.LoadedScene);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void EscapeEndsThePanelsEarly()
    {
        Play.Start("TutorialPanels");
        Play.Frames(100);
        // Escape is held for one frame only, then released. MainMenu loading within 150 frames,
        // well before the full thousand, shows the press ended the panels.
        Input.SetKey(KeyCode.Escape, true);
        Play.Frames(1);
        Input.SetKey(KeyCode.Escape, false);
        Play.Frames(150);
        Assert.Equal("MainMenu", Play.LoadedScene);
    }

    [Fact]
    public void TheTutorialRunLaysTheTutorialTrack()
    {
        Play.Start("Tutorial");
        Play.Frames(1);
        var root = GraphFollower.Instance.CurrentTarget.GraphObject.Node;
        // Three ExitPointF hops from the follower's node reach the third piece ahead. It is
        // captured on frame 1, so later pieces can be found from it after the track has grown.
        var third = Next(Next(Next(root.ExitPointF).ExitPointF).ExitPointF);
        Play.Frames(500);
        var leftTurn = Next(third.ExitPointF);
        // Instantiated pieces carry a (Clone) suffix, which is stripped before comparing prefab
        // names.
        Assert.Equal("GraphNodePrefabLNNCanyon", leftTurn.name.Replace("(Clone)", ""));
        Assert.Empty(third.FindDecors<DecorSignal>());
        Play.Frames(500);
        // The left turn is followed through GetExitPoints()[0] rather than ExitPointF. Two pieces
        // on comes the right turn, which must also change the namespace.
        var rightTurn = Next(Next(leftTurn.GetExitPoints()[0]).ExitPointF);
        Assert.Equal("GraphNodePrefabNNRCanyon", rightTurn.name.Replace("(Clone)", ""));
        Assert.True(rightTurn.IsNameSpaceChanger);
    }

    [Fact]
    public void TheTiltHintCyclesItsPosesThenRemovesItselfPastTheFirstPieces()
    {
        Play.Start("Tutorial");
        var poses = new System.Collections.Generic.List<string>();
        Play.Frames(12);
        // After a 12-frame lead-in, the pose is sampled every 25 frames. The second word of the
        // Label Tilt line names the pose: left, neutral, right, neutral.
        for (int i = 0; i < 4; i++)
        {
            Play.Frames(25);
            poses.Add(Host.DrawList.First(l => l.StartsWith("Label Tilt")).Split(' ')[1]);
        }
        Assert.Equal(new[] { "TiltL", "TiltN", "TiltR", "TiltN" }, poses);
        Play.Frames(900);
        // By frame 1012 the TiltTutorial component has been removed from the Tutorial object, and
        // its label is no longer drawn.
        Assert.Null(GameObject.Find("Tutorial").GetComponent<TiltTutorial>());
        Assert.DoesNotContain(Host.DrawList, l => l.StartsWith("Label Tilt"));
    }

    [Fact]
    public void TheTurnHintsHandSlidesTowardTheLitTurnButton()
    {
        Play.Start("Tutorial");
        Play.Frames(1250);
        Assert.Equal(TurnGUI.State.active, GameObject.Find("TurnGUI").GetComponent<LeftTurnGUI>().ObjectState);
        float first = X(LastTexture("Label Hand"));
        Play.Frames(10);
        // The hand starts left of x 412 and ten frames later is further left, so it slides toward
        // the lit left-turn button.
        Assert.True(X(LastTexture("Label Hand")) < first && first < 412);
    }

    [Fact]
    public void TheJumpPathTestMovesItsObjectAlongItsFivePoints()
    {
        Play.Start("Tutorial");
        var test = GameObject.Find("JumpPathTest").transform;
        // At speed 5 the follower carries it forward a unit every ten frames.
        Play.Frames(49);
        // The third argument rounds both values to that many decimal places, so 10 at one place
        // accepts roughly 9.95 to 10.05. The z check further down rounds to whole units.
        Assert.Equal(10f, test.position.y, 1);
        Play.Frames(150);
        Assert.Equal(40f, test.position.y, 1);
        Play.Frames(201);
        Assert.Equal(70f, test.position.y, 1);
        Assert.Equal(40f, test.position.z, 0);
    }

    [Fact]
    public void TheTutorialsControllerHasTheTouchHelperSortSwipesIntoTheDebugText()
    {
        Play.Start("Tutorial");
        Play.Frames(2);
        for (int i = 0; i <= 10; i++)
        {
            // Eleven touch frames: Began at x 600, nine Moved steps of 20 px to the left, and
            // Ended at x 400, a 200 px leftward swipe.
            var phase = i == 0 ? TouchPhase.Began : i == 10 ? TouchPhase.Ended : TouchPhase.Moved;
            Input.SetTouches(new Touch(0, new Vector2(600 - 20 * i, 300), phase));
            Play.Frames(1);
        }
        // Emptying the touch list leaves no finger down for the final frame.
        Input.SetTouches();
        Play.Frames(1);
        Assert.NotNull(GraphFollower.Instance.GetComponent<SuperCanInputManager>());
        // The debug text opening with the left-turn tag shows the touch helper sorted the leftward
        // swipe as a left turn.
        Assert.StartsWith("\nINPUT_TAG_LEFT_TURN: ", GameObject.Find("GameSystem").GetComponent<TimedDebugTextManager>().Text);
    }

    /// <summary>
    /// Adds a child at local z offset z with a 4×4×0.5 trigger box, thin along z, and adds the
    /// component T to it.
    /// </summary>
    static GameObject Trigger<T>(GameObject parent, string name, float z) where T : Component
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(0, 0, z);
        var box = child.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(4, 4, 0.5f);
        child.AddComponent<T>();
        return child;
    }

    [Fact]
    public void AJumpSequencesStartLightsAnArrowPerObstacleAndItsEndFailsTheUnanswered()
    {
        Play.Start("Tutorial");
        var sequence = new GameObject("Sequence");
        sequence.transform.position = new Vector3(0, 0, 5);
        for (int i = 1; i <= 2; i++)
        {
            var engel = new GameObject("Engel").AddComponent<Engel>();
            engel.transform.parent = sequence.transform;
            // i = 1 gives ZOrder 2 with IsAlt set, and i = 2 gives ZOrder 1 without it. The arrows
            // asserted below follow ZOrder, not creation order.
            engel.ZOrder = 3 - i;
            engel.IsAlt = i == 1;
        }
        // The sequence sits at z 5, so the start trigger is at z 5 and the end trigger ten units
        // on at z 15, reached in that order.
        Trigger<InputStart>(sequence, "InputStart", 0);
        Trigger<InputEnd>(sequence, "InputEnd", 10);
        var jumpGUI = GameObject.Find("JumpGUI").GetComponent<JumpGUIController>();

        Play.Frames(60);
        Assert.Equal(JumpGUIController.MovesState.active, jumpGUI.moveState);
        // In ZOrder: the lower obstacle (ZOrder 1) takes the down arrow left of the centre.
        Assert.Contains(Host.DrawList, l => l.StartsWith("Label arrowBlueDown (332,"));
        Assert.Contains(Host.DrawList, l => l.StartsWith("Label arrowBlueUp (532,"));
        Play.Frames(100);
        Assert.Equal(JumpGUIController.MovesState.deactive, jumpGUI.moveState);
        // No input is given between the two triggers, so both obstacles end marked as not answered
        // correctly.
        Assert.Equal(new[] { false, false }, jumpGUI.isTrueInput);
    }

    [Fact]
    public void ThePostRendererDrawsEachLaneOnTheCamera()
    {
        Play.Start("TestScene");
        Play.Frames(1);
        // One GL LINES draw is expected per entry in GameSystem.Lanes, counted on the first frame.
        Assert.Equal(GameSystem.Lanes.Count, Host.DrawList.Count(l => l.StartsWith("GL LINES (")));
    }

    [Fact]
    public void ShowFPSShowsTheFrameRate()
    {
        Play.Start("TutorialPanels");
        new GameObject("FPS").AddComponent<ShowFPS>();
        Play.Frames(2);
        // An FPS of 50 matches the 0.02 s frame that the other timings here assume.
        Assert.Contains("Label \"FPS: 50\" (170,300,200,200)", Host.DrawList);
    }

    [Fact]
    public void TheAnimationPauserPausesItsAnimationWithTheGame()
    {
        Play.Start("TestScene");
        var animation = new GameObject("Animated").AddComponent<Animation>();
        animation.AddClip(new AnimationClip("idle", 1f, true));
        animation.Play();
        animation.gameObject.AddComponent<AnimationPauser>();
        Play.Frames(1);
        // Escape is held for one frame, pausing the game. The frame after the release then shows
        // the idle clip's speed at 0.
        Input.SetKey(KeyCode.Escape, true);
        Play.Frames(1);
        Input.SetKey(KeyCode.Escape, false);
        Play.Frames(1);
        Assert.Equal(0f, animation["idle"].speed);
    }

    [Fact]
    public void TheObjectDestroyerDestroysWhatIsQueuedOnItsNextUpdate()
    {
        Play.Start("TestScene");
        new GameObject("ObjectDestroyer").AddComponent<ObjectDestroyer>();
        // AddObject is static, so the queued object waits for the ObjectDestroyer instance's next
        // Update, one frame later.
        ObjectDestroyer.AddObject(new GameObject("Doomed"));
        Play.Frames(1);
        Assert.Null(GameObject.Find("Doomed"));
    }

    [Fact]
    public void TheHighlightEffectBrightensItsModelForFiveSecondsThenStops()
    {
        Play.Start("TestScene");
        var model = new GameObject("Model");
        model.AddComponent<MeshRenderer>();
        var effect = model.AddComponent<HighlightEffect>();
        effect.UnhighlightedColor = new Color(0.5f, 0.5f, 0.5f);
        // After 50 frames (1 s) red is above 0.6, so it has been brightened. After 260 frames (5.2
        // s) it is back at the unhighlighted 0.5, and the component has disabled itself.
        Play.Frames(50);
        Assert.True(model.renderer.material.color.r > 0.6f);
        Play.Frames(210);
        Assert.Equal(0.5f, model.renderer.material.color.r);
        Assert.False(effect.enabled);
    }

    [Fact]
    public void TheTunnelLengthCalculatorLogsTheLengthToEachExit()
    {
        Play.Start("TestScene");
        var tunnel = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GraphNodePrefabNFNTunnel"));
        tunnel.AddComponent<TunnelLenghtCalculator>();
        Play.Frames(1);
        // The forward exit is 30 units from the node, by local and by world distance alike.
        Assert.True(Play.Logged("_ExitPointF : LocalDistance = 30 : WorldDistance = 30"));
    }

    [Fact]
    public void MoveToFingerMovesItsObjectUnderThePressedFinger()
    {
        Play.Start("TutorialPanels");
        new GameObject("Gestures").AddComponent<MouseGestures>();
        var mover = new GameObject("Mover");
        mover.transform.position = new Vector3(0, 0, 10);
        mover.AddComponent<MoveToFinger>();
        Play.Frames(1);
        // The click at GUI (612, 200) puts the object at world x 1, y 1, while its z of 10 is
        // kept.
        Play.Click(612, 200);
        Assert.Equal(new Vector3(1, 1, 10), mover.transform.position);
    }
}

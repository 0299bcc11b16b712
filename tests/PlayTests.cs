/*
 * Plays TestScene with the piece after the root, and an optional list of decors on it, set by each
 * test, then steers by keys, touches or direct calls. It checks turns, the tunnel's jump row,
 * crashes, diamonds and the 500 m boost through the logs, the draw list and the runner's state.
 * Start seeds the static piece and decoration lists before loading, and Dispose clears them and
 * restores the static switches that some tests change. Runs are loops of frames that stop at a z,
 * at death or after 2000 frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing TestScene: turns by touch, the tunnel's jump row, crashes on obstacles and collecting
/// diamonds, driven through the scene's own objects and input.
/// </summary>
public class PlayTests : IDisposable
{
    /// <summary>
    /// Taking the three flags as left, forward and right, this piece has only a forward exit.
    /// </summary>
    static readonly DirectionGroup Straight = new DirectionGroup(false, true, false);

    /// <summary>
    /// Loads TestScene with the first pieces after the root given; the piece after the root
    /// carries the decors listed (decor id, lane id, z as the decor root takes it), or none.
    /// </summary>
    static void Start(DirectionGroup second, params InternalDecorationTemplate[] decors)
    {
        GraphNameSpace.DirectionGroupCache.Clear();
        GraphNameSpace.DirectionGroupCache.Add(second);
        GraphMaker.PredefinedDecorationTemplates.Clear();
        // The templates go in as one list: the decors for the single piece after the root.
        GraphMaker.PredefinedDecorationTemplates.Add(new List<InternalDecorationTemplate>(decors));
        Play.Start("TestScene");
        Play.Frames(1);
    }

    public void Dispose()
    {
        GameSystem.AllowDecorationForce = true;
        // DistanceMultiplier is put back to 2 after the 500 m test sets it to 20.
        GameSystem.DistanceMultiplier = 2f;
        GraphNameSpace.DirectionGroupCache.Clear();
        GraphMaker.PredefinedDecorationTemplates.Clear();
    }

    static Transform Runner { get { return GameSystem.CharacterNode.transform; } }

    static int Count(string log) { return Host.Logs.Count(l => l.Contains(log)); }

    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Host.Frame();
        Input.SetKey(key, false);
        // Unlike the key press in GameSceneTests, one more frame runs after the release, so the
        // game sees the key up before the next step.
        Host.Frame();
    }

    /// <summary>A finger drawn across the screen (from the bottom left) over four frames, then lifted.</summary>
    static void Swipe(Vector2 from, params Vector2[] through)
    {
        Input.SetTouches(new Touch(0, from, TouchPhase.Began));
        Host.Frame();
        for (int i = 0; i < through.Length; i++)
        {
            // Only the last point is Ended and the ones before it are Moved, so a swipe with three
            // points after the start takes a Began frame, three more frames and an empty frame.
            Input.SetTouches(new Touch(0, through[i], i == through.Length - 1 ? TouchPhase.Ended : TouchPhase.Moved));
            Host.Frame();
        }
        Input.SetTouches();
        Host.Frame();
    }

    /// <summary>Runs until the follower has gone past z or the run has ended.</summary>
    static void RunTo(float z)
    {
        RunUntil(() => GraphFollower.Instance.transform.position.z >= z || GameSystem.CharacterNode.IsDead);
    }

    static void RunUntil(Func<bool> done)
    {
        // The 2000-frame cap ends a run whose condition never comes true; callers then assert on
        // whatever state was reached.
        for (int i = 0; i < 2000 && !done(); i++) Host.Frame();
    }

    /// <summary>Runs to the tunnel (root, an empty canyon piece, the gate) and through its row's arrows.</summary>
    static List<Engel> RunToTheJumpRow()
    {
        GameSystem.ActiveSpaceLife = 1;
        Start(Straight);
        var jumpGUI = SingletonBehaviour<JumpGUIController>.Instance;
        RunUntil(() => jumpGUI.moveState == JumpGUIController.MovesState.active);
        var bars = GraphFollower.Instance.CurrentTarget.GraphObject.Node.FindDecors<Engel>();
        // Sorting by z puts the bars in the order the runner meets them, which is also the order
        // the answers must be given in.
        bars.ZOrderSort();
        return bars;
    }

    [Fact]
    public void ASwipeAtATurningPieceTurnsTheRunnerOntoTheSideExit()
    {
        GameSystem.AllowDecorationForce = false;
        Start(new DirectionGroup(true, false, true));
        var results = new List<GraphFollower.TurnTryResult>();
        GraphFollower.Instance.TurnTried += (sender, point, direction, result) => results.Add(result);
        // After 310 frames the runner is at the turning piece and both turn hints are drawn, lit
        // or not.
        Play.Frames(310);
        Assert.Contains(Host.DrawList, l => l.StartsWith("Label leftNoLight") || l.StartsWith("Label leftLight"));
        Assert.Contains(Host.DrawList, l => l.StartsWith("Label rightNoLight") || l.StartsWith("Label rightLight"));

        // A leftward swipe from x 600 to 400 that keeps y within 2 of its start counts as a left
        // turn.
        Swipe(new Vector2(600, 300), new Vector2(550, 302), new Vector2(480, 301), new Vector2(400, 300));
        Assert.Equal(new[] { GraphFollower.TurnTryResult.Success }, results);

        Play.Frames(300);
        Assert.Equal(-1f, GraphFollower.Instance.transform.forward.x, 2);
        Assert.Equal(GraphFollower.Instance.transform, Runner.parent);
        Assert.False(GameSystem.CharacterNode.IsDead);
    }

    [Fact]
    public void ASwipeThatStraysFromItsDirectionDoesNotTurn()
    {
        GameSystem.AllowDecorationForce = false;
        Start(new DirectionGroup(true, false, true));
        var results = new List<GraphFollower.TurnTryResult>();
        GraphFollower.Instance.TurnTried += (sender, point, direction, result) => results.Add(result);
        Play.Frames(310);

        // This swipe goes left 100, then up 100, then left again, and no turn try is made at all;
        // with no forward exit the runner then crashes.
        Swipe(new Vector2(600, 300), new Vector2(500, 300), new Vector2(500, 350), new Vector2(500, 400), new Vector2(400, 400));
        Play.Frames(200);
        Assert.Empty(results);
        Assert.True(GameSystem.CharacterNode.IsDead);
    }

    [Fact]
    public void AnsweringTheTunnelArrowsLiftsTheRunnerOverTheLowBarsAndBackDown()
    {
        var bars = RunToTheJumpRow();
        Assert.InRange(bars.Count, 2, 4);
        foreach (var bar in bars)
        {
            // up for a low bar, down for a high one
            var from = new Vector2(512, 300);
            // In these bottom-left coordinates +60 is up and -60 is down, and each swipe is split
            // into three equal steps of 20.
            float dy = bar.IsAlt ? 60 : -60;
            Swipe(from, from + new Vector2(0, dy / 3), from + new Vector2(0, 2 * dy / 3), from + new Vector2(0, dy));
        }
        Assert.Contains(Host.DrawList, l => l.Contains("check"));

        foreach (var bar in bars)
        {
            RunTo(bar.transform.position.z);
            // At each bar an IsAlt bar finds the runner raised to y 0 and any other bar finds it
            // at -0.4, the height it returns to after the row.
            Assert.Equal(bar.IsAlt ? 0f : -0.4f, Runner.position.y, 1);
        }
        RunTo(bars.Last().transform.position.z + 4);
        Assert.Equal(-0.4f, Runner.position.y, 2);
        Assert.False(GameSystem.CharacterNode.IsDead);
        Assert.Equal(bars.Select(b => true), SingletonBehaviour<JumpGUIController>.Instance.isTrueInput);
    }

    [Fact]
    public void AWrongAnswerOnTheJumpRowCrashesIntoTheWoodenBar()
    {
        var bars = RunToTheJumpRow();
        // The key chosen is the opposite of the answer the bar wants, so the runner hits the first
        // bar.
        Press(bars[0].IsAlt ? KeyCode.Z : KeyCode.A);
        RunTo(bars[0].transform.position.z);

        Assert.Equal(1, Count("[sound] play roket_carp_tah1"));
        Assert.Equal(1, Count("[sound] play can_yaralan2"));
        Assert.True(GameSystem.CharacterNode.IsDead);
    }

    [Fact]
    public void AJumpRowWithNoArrowToShowTakesNoInputAndStillAnswersEachBar()
    {
        var bars = RunToTheJumpRow();
        var jumpGUI = SingletonBehaviour<JumpGUIController>.Instance;
        jumpGUI.FinishTurns();
        // A fresh row is given only the first bar; pressing A with no arrow to show throws nothing
        // and leaves that bar answered false.
        jumpGUI.ActivateTurns(bars.GetRange(0, 1));
        Press(KeyCode.A);
        Assert.Empty(Host.Exceptions);
        jumpGUI.FinishTurns();
        Assert.Equal(new[] { false }, jumpGUI.isTrueInput);

        // an empty row forgets the last one's bars
        jumpGUI.ActivateTurns(new List<Engel>());
        jumpGUI.FinishTurns();
        Assert.Empty(jumpGUI.isTrueInput);
    }

    [Fact]
    public void ARockCrashesTheRunnerWithItsSoundShakesTheCameraAndEndsTheRun()
    {
        // Left unsteered, the runner meets this decor before the follower reaches z 36.
        Start(Straight, new InternalDecorationTemplate(5, 117, -0.5f));
        var camera = Camera.main.transform;
        Vector3 cameraAtRest = camera.localPosition;
        RunTo(36f);

        Assert.Equal(1, Count("[sound] play can_yaralan3"));
        Assert.Equal(1, Count("[sound] play roket_carp_tas1"));
        Assert.True(GameSystem.CharacterNode.IsDead);
        Play.Frames(2);
        // Two frames after the crash the camera shaker is running and the camera is off its rest
        // position; thirty frames later it is back.
        Assert.True(camera.GetComponent<CameraShaker>().shaking);
        Assert.NotEqual(cameraAtRest, camera.localPosition);
        Assert.Equal(TurnGUI.State.notActive, GameObject.Find("TurnGUI").GetComponent<LeftTurnGUI>().ObjectState);

        Play.Frames(30);
        Assert.Equal(cameraAtRest, camera.localPosition);
        Assert.Null(GameObject.Find("GameOver"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ACrashWithHealthToSpareCostsOneHealthAndTheRunGoesOn()
    {
        Start(Straight, new InternalDecorationTemplate(5, 117, -0.5f));
        // With health 2 the HUD draws two energy textures; the rock crash costs one, leaving one
        // drawn and the runner alive.
        CharacterHUD.Instance.playerHealth = 2;
        Play.Frames(2);
        Assert.Equal(2, Host.DrawList.Count(l => l.StartsWith("Texture energy ")));

        RunTo(40f);
        Assert.Equal(1, Count("[sound] play roket_carp_tas1"));
        Assert.False(GameSystem.CharacterNode.IsDead);
        Assert.Equal(1, Host.DrawList.Count(l => l.StartsWith("Texture energy ")));
    }

    [Fact]
    public void ALeftCrashDriftsTheRunnerBeforeSteeringReturns()
    {
        Start(Straight);
        CharacterHUD.Instance.playerHealth = 2;
        Play.Frames(2);
        var runner = GameSystem.CharacterNode;
        runner.Crashed(CrashType.Left, true, CrashMaterialType.Rock);
        Play.Frames(2);
        // Right after the crash the crash controller drives the runner; after 60 frames control is
        // back with the sub-transform controller and the runner has drifted left past x -0.1.
        Assert.Same(runner.CrashController, runner.ActiveController);

        Play.Frames(60);
        Assert.Same(runner.SubTransformController, runner.ActiveController);
        Assert.True(Runner.localPosition.x < -0.1f);
    }

    [Fact]
    public void EachCrashMaterialPlaysItsHitSounds()
    {
        Start(Straight);
        var sound = GameObject.Find("Sound Manager").GetComponent<SoundController>();
        Host.Logs.Clear();
        sound.PlayEffect(CrashMaterialType.Metal);
        sound.PlayEffect(CrashMaterialType.Wood);
        sound.PlayEffect(CrashMaterialType.Rock);
        sound.PlayEffect(CrashMaterialType.Diamond);

        // Each material logs a hurt sound, then a hit sound, and Diamond logs none, so four calls
        // give six names; Split(' ')[2] takes the name from a line such as [sound] play
        // can_yaralan1.
        Assert.Equal(new[] { "can_yaralan1", "roket_carp_met1", "can_yaralan2", "roket_carp_tah1", "can_yaralan3", "roket_carp_tas1" },
            Host.Logs.Select(l => l.Split(' ')[2]));
    }

    [Fact]
    public void DiamondsAreCollectedCountedWithABonusForTheBigOneAndShownOnTheHUD()
    {
        Start(Straight, new InternalDecorationTemplate(8, 100, -0.5f), new InternalDecorationTemplate(13, 100, -1.5f));
        var bigDiamond = GameObject.Find("BigDiamond(Clone)").transform.GetChild(0);
        RunTo(38f);

        // steer onto the big diamond
        while (GraphFollower.Instance.transform.position.z < bigDiamond.position.z)
        {
            // Holds the arrow toward the big diamond's x, with a 0.05 dead zone so that no key is
            // held when close, until the follower passes its z.
            float dx = bigDiamond.position.x - Runner.position.x;
            Input.SetKey(KeyCode.RightArrow, dx > 0.05f);
            Input.SetKey(KeyCode.LeftArrow, dx < -0.05f);
            Host.Frame();
        }
        Input.SetKey(KeyCode.RightArrow, false);
        Input.SetKey(KeyCode.LeftArrow, false);
        Play.Frames(30);

        Assert.Equal(13, GameSystem.GetDiamondCount());
        Assert.Equal(4, Count("[sound] play elmas_halka_parla"));
        // The HUD score is ten a diamond plus the whole metres, padded to four digits: 13 diamonds
        // and 38 metres give 168, drawn as 0168.
        int score = 13 * 10 + (int)GraphFollower.Instance.GetFineTunedMoveDistance();
        Assert.Contains(Host.DrawList, l => l.StartsWith("Label \"" + score.ToString("0000") + "\""));
    }

    [Fact]
    public void At500MetresTheNotifierShowsTheDistanceAndTheJetpackBoostsTheSpeed()
    {
        GameSystem.AllowDecorationForce = false;
        // A multiplier of 20 brings 500 m early: at the 0.1 z a frame that the follower test
        // shows, 240 frames give 24 × 20 = 480 m with no boost, and 260 give 520 m with it.
        GameSystem.DistanceMultiplier = 20f;
        Start(Straight);
        Play.Frames(240);
        Assert.Equal(GameSystem.DefaultSpeed, GameSystem.Speed);

        Play.Frames(20);
        Assert.Contains(Host.DrawList, l => l.StartsWith("Label \"500 m\""));
        Assert.Equal(1, Count("[sound] play boost"));
        Assert.Equal(GameSystem.DefaultSpeed + 2f, GameSystem.Speed);
        Assert.True(GameObject.Find("AfterBurnerLBoost").GetComponent<ParticleEmitter>().emit);
        Assert.True(GameObject.Find("AfterBurnerRBoost").GetComponent<ParticleEmitter>().emit);
        Assert.Contains(Host.DrawList, l => l.StartsWith("Texture supercan_face_1"));
    }
}

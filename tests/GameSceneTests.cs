/*
 * Drives TestScene through static GameSystem and GraphNameSpace settings, which each test seeds
 * before loading and Dispose puts back so one test's setup does not leak into the next. Helpers
 * walk the track forward from piece to piece, read the turn hints' states and hold a key for one
 * frame. Going by these tests, a DirectionGroup's three flags are a piece's left, forward and
 * right exits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The game scene: the track, the follower carrying the runner, the sideways move and the
/// follower's turn decisions, driven through the scene's own objects and input.
/// </summary>
public class GameSceneTests : IDisposable
{
    /// <summary>
    /// Loads TestScene with the first pieces after the root given; without decoration the track
    /// holds no obstacles.
    /// </summary>
    static void Start(bool decorate, params DirectionGroup[] firstPieces)
    {
        // Both settings are static and are read when the scene builds its track, so they must be
        // set before Play.Start loads it; the cache is cleared first so that pieces from an
        // earlier test do not come first.
        GameSystem.AllowDecorationForce = decorate;
        GraphNameSpace.DirectionGroupCache.Clear();
        GraphNameSpace.DirectionGroupCache.AddRange(firstPieces);
        Play.Start("TestScene");
    }

    public void Dispose()
    {
        GameSystem.AllowDecorationForce = true;
        GameSystem.GodMod = false;
        GraphNameSpace.DirectionGroupCache.Clear();
    }

    static Transform Runner { get { return GameSystem.CharacterNode.transform; } }

    static TurnGUI.State Hint<T>() where T : TurnGUI
    {
        // The left and right hints are two components on the one TurnGUI object, so T picks whose
        // state is read.
        return GameObject.Find("TurnGUI").GetComponent<T>().ObjectState;
    }

    static void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        // The key is down for exactly one frame and is released with no frame after it, so two
        // Press calls in a row fall on consecutive frames.
        Host.Frame();
        Input.SetKey(key, false);
    }

    static GraphNode Ahead(GraphNode node)
    {
        // Steps one piece forward along the link made at the forward exit.
        return node.ExitPointF.ContactedEnterPoint.Node;
    }

    [Fact]
    public void TheTrackIsBuiltAheadDecoratedExtendedAndReturnedToThePoolBehind()
    {
        GameSystem.GodMod = true;
        GameSystem.ActiveSpaceLife = 2;
        var straight = new DirectionGroup(false, true, false);
        Start(true, straight, straight);
        Play.Frames(1);

        var root = (GraphNode)GraphFollower.Instance.CurrentTarget.GraphObject.Node;
        var second = Ahead(root);
        var third = Ahead(second);
        Assert.NotEmpty(second.FindDecors<DecorSignal>());
        Assert.Equal("CanyonGate", Ahead(third).NameSpace);

        GameSystem.AllowDecoration = false;
        Play.Frames(650);
        // After 650 frames the root, now far behind, sits at y 500 or higher, which is where this
        // test expects a piece that has gone back to the pool.
        Assert.True(root.transform.position.y >= 500);
        var tunnel = Ahead(Ahead(third));
        // The canyon gate is followed directly by a tunnel piece and then the tunnel gate, while
        // the active space is still reported as Canyon.
        Assert.Equal("Tunnel", tunnel.NameSpace);
        Assert.Equal("TunnelGate", Ahead(tunnel).NameSpace);
        Assert.Equal("Canyon", GameSystem.ActiveSpace.Name);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheFollowerCarriesTheRunnerAlongTheTrackAtTheGameSpeed()
    {
        Start(false);
        Play.Frames(100);

        var follower = GameObject.Find("GraphFollower").transform;
        Assert.Equal(follower, Runner.parent);
        // A worked case: in 100 frames the follower reaches z 10, and the reported distance is 20,
        // twice that, which the HUD label shows padded to four digits as 0020.
        Assert.Equal(10f, follower.position.z, 1);
        Assert.Equal(20f, GraphFollower.Instance.GetFineTunedMoveDistance(), 1);
        Assert.Contains(Host.DrawList, l => l.StartsWith("Label \"0020\""));
    }

    [Fact]
    public void ArrowsMoveTheRunnerSidewaysWithinDivergeDistance()
    {
        Start(false);
        Play.Frames(2);
        Input.SetKey(KeyCode.RightArrow, true);
        Play.Frames(20);
        float shortMove = Runner.position.x;
        Play.Frames(100);
        Input.SetKey(KeyCode.RightArrow, false);

        // After 20 frames the runner has moved only 0.1 to 0.5 sideways, so the move is gradual;
        // after 100 more frames it has stopped at DivergeDistance and gone no further.
        Assert.InRange(shortMove, 0.1f, 0.5f);
        Assert.Equal(GameSystem.DivergeDistance, Runner.position.x, 2);
        Input.SetKey(KeyCode.LeftArrow, true);
        Play.Frames(200);
        Assert.Equal(-GameSystem.DivergeDistance, Runner.position.x, 2);
    }

    [Fact]
    public void AChosenTurnTakesTheRunnerOntoTheSideExit()
    {
        Start(false, new DirectionGroup(true, true, true));
        var results = new List<GraphFollower.TurnTryResult>();
        Play.Frames(1);
        GraphFollower.Instance.TurnTried += (sender, point, direction, result) => results.Add(result);
        Play.Frames(320);
        Assert.Equal(TurnGUI.State.active, Hint<LeftTurnGUI>());
        Assert.Equal(TurnGUI.State.active, Hint<RightTurnGUI>());

        Press(KeyCode.LeftControl);
        Press(KeyCode.RightControl);
        // The left try succeeds and the right try on the next frame is refused, so the first
        // chosen turn is the one taken; the runner leaves the follower at once.
        Assert.Equal(new[] { GraphFollower.TurnTryResult.Success, GraphFollower.TurnTryResult.InvalidAddPathObject }, results);
        Assert.Null(Runner.parent);

        Play.Frames(300);
        var follower = GraphFollower.Instance.transform;
        Assert.Equal(follower, Runner.parent);
        Assert.Equal(-1f, follower.forward.x, 2);
        Assert.True(follower.position.x < -10);
        Assert.False(GameSystem.CharacterNode.IsDead);
    }

    [Fact]
    public void ATurnWhereThePieceHasNoExitFailsAndItGoesOnForward()
    {
        Start(false, new DirectionGroup(true, true, false));
        var results = new List<GraphFollower.TurnTryResult>();
        Play.Frames(1);
        GraphFollower.Instance.TurnTried += (sender, point, direction, result) => results.Add(result);
        Play.Frames(320);
        // The right hint stays notActive on a piece with no right exit and turns to fail once a
        // right turn is tried there.
        Assert.Equal(TurnGUI.State.notActive, Hint<RightTurnGUI>());

        Press(KeyCode.RightControl);
        Assert.Equal(new[] { GraphFollower.TurnTryResult.NoExitInThatDirection }, results);
        Assert.Equal(TurnGUI.State.fail, Hint<RightTurnGUI>());

        Play.Frames(300);
        var follower = GraphFollower.Instance.transform;
        Assert.Equal(0f, follower.position.x, 2);
        Assert.True(follower.position.z > 60);
        Assert.Null(GraphFollower.Instance.TurnPoint);
        Assert.False(GameSystem.CharacterNode.IsDead);
    }

    [Fact]
    public void RunningPastATurnWithoutAForwardExitCrashesTheRunner()
    {
        // With left and right exits but no forward one, running on without any input ends in a
        // crash.
        Start(false, new DirectionGroup(true, false, true));
        Play.Frames(500);

        Assert.True(Play.Logged("laaaa Rock"));
        Assert.True(GameSystem.CharacterNode.IsDead);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void APieceLinkedToASideExitSitsWithItsEnterPointOnTheExit()
    {
        Start(false);
        Play.Frames(1);
        var turning = PoolSystem.CreateObject("GraphNodePrefabLNRCanyon").GetComponent<GraphNode>();
        var next = PoolSystem.CreateObject("GraphNodePrefabNFNCanyon").GetComponent<GraphNode>();
        // Moving the enter point off the piece's origin makes the check show that linking places
        // the piece by its enter point, not by its origin.
        next.EnterPoint.transform.localPosition = new Vector3(1, 0, 2);

        var exit = turning.GetExitPoints().Find(e => e.Direction == GraphExitPoint.ExitDirection.Left);
        exit.ContactedEnterPoint = next.EnterPoint;
        Assert.Equal(0f, Vector3.Distance(exit.transform.position, next.EnterPoint.transform.position), 3);
    }

    [Fact]
    public void APieceCarryingADecorThePoolDidNotMakeIsStillPooled()
    {
        Start(false);
        Play.Frames(1);
        var piece = PoolSystem.CreateObject("GraphNodePrefabNFNCanyon");
        var sign = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Sign"));
        sign.transform.parent = piece.transform;

        PoolSystem.AddToPool(piece);
        // Asking for the same prefab name hands back the very piece that was returned to the pool.
        Assert.Same(piece, PoolSystem.NeedObject("GraphNodePrefabNFNCanyon"));
    }
}

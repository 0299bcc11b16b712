// The plug-in jobs, through the game's callers: MouseGestures turns clicks and drags into gestures,
// iTween tweens reach the caller's named methods, the camera fades reach their colour.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PluginTests
{
    /// <summary>
    /// Resets the host, then adds one MouseGestures component for the test to drive through Input
    /// and frames.
    /// </summary>
    static MouseGestures StartMouseGestures()
    {
        Host.Reset();
        return new GameObject("Gestures").AddComponent<MouseGestures>();
    }

    /// <summary>Holds the left button from one GUI point through the others, one frame each, then lets go.</summary>
    static void Drag(params Vector2[] points)
    {
        Input.SetMousePosition(points[0]);
        Input.SetMouseButton(0, true);
        // Each point gets a frame of its own, plus one more for the release. So a drag of n points
        // lasts n + 1 frames, and the distance covered per frame decides the gesture.
        Host.Frame();
        foreach (Vector2 p in points.Skip(1))
        {
            Input.SetMousePosition(p);
            Host.Frame();
        }
        Input.SetMouseButton(0, false);
        Host.Frame();
    }

    [Fact]
    public void ClickRaisesTapAtItsScreenPosition()
    {
        StartMouseGestures();
        Vector2? tap = null;
        Action<Vector2> onTap = p => tap = p;
        FingerGestures.OnTap += onTap;
        try
        {
            Play.Click(100, 50);
        }
        finally
        {
            // Removing the handler in finally keeps the static OnTap event from calling this
            // test's lambda later, even when Click throws.
            FingerGestures.OnTap -= onTap;
        }
        // GUI y grows downward and screen y upward, so the click at GUI (100, 50) is expected at
        // screen y Screen.height - 50. Comparing ToString() output checks the printed values, and
        // a tap that never fired prints as an empty string and fails.
        Assert.Equal(new Vector2(100, Screen.height - 50).ToString(), tap.ToString());
    }

    [Theory]
    [InlineData(300, 0, FingerGestures.SwipeDirection.Right)]
    [InlineData(0, -300, FingerGestures.SwipeDirection.Up)]
    public void FastDragRaisesSwipeWithItsDirection(float dx, float dy, FingerGestures.SwipeDirection expected)
    {
        StartMouseGestures();
        FingerGestures.SwipeDirection? swipe = null;
        Vector2 start = Vector2.zero;
        Action<Vector2, FingerGestures.SwipeDirection, float> onSwipe = (p, d, v) => { start = p; swipe = d; };
        FingerGestures.OnSwipe += onSwipe;
        try
        {
            Vector2 from = new Vector2(200, 400);
            // The halfway point makes the drag three frames long. At 50 frames a second, 300 px
            // over two steps is about 7500 px/s. A GUI dy of -300 moves up the screen, hence the
            // Up case.
            Drag(from, from + new Vector2(dx, dy) * 0.5f, from + new Vector2(dx, dy));
        }
        finally
        {
            FingerGestures.OnSwipe -= onSwipe;
        }
        Assert.Equal(expected, swipe);
        // The swipe reports where the drag began, flipped into screen coordinates the same way as
        // the tap.
        Assert.Equal(new Vector2(200, Screen.height - 400).ToString(), start.ToString());
    }

    [Fact]
    public void SlowDragIsNoSwipe()
    {
        StartMouseGestures();
        bool swiped = false;
        Action<Vector2, FingerGestures.SwipeDirection, float> onSwipe = (p, d, v) => swiped = true;
        FingerGestures.OnSwipe += onSwipe;
        try
        {
            // 100 px in 1 s: 100 px/s.
            Drag(Enumerable.Range(0, 50).Select(i => new Vector2(200 + i * 2, 400)).ToArray());
        }
        finally
        {
            FingerGestures.OnSwipe -= onSwipe;
        }
        Assert.False(swiped);
    }

    [Fact]
    public void JetpackBurstTweensTheEmissionUpThenBackDownThroughItsPrivateMethods()
    {
        Host.Reset();
        // Nothing links the emitters to the controller except these object names. The frame before
        // JetpackSpeedUp lets the new components start first.
        ParticleEmitter left = new GameObject("AfterBurnerLBoost").AddComponent<ParticleEmitter>();
        new GameObject("AfterBurnerRBoost").AddComponent<ParticleEmitter>();
        JetpackController jetpack = new GameObject("GraphFollower").AddComponent<JetpackController>();
        Host.Frame();
        jetpack.JetpackSpeedUp();
        // 0 to 10 in 0.01 s: done within a frame, whose oncomplete JetpackSlowDown starts 10 to 0.
        Host.Frame();
        Assert.Equal(10f, left.maxEmission);
        Host.Frame();
        Assert.Equal(0f, left.maxEmission);
        // Besides the emission values, an empty exception list shows that the tween callbacks
        // named in the comment above ran without throwing.
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// Returns the first draw line for the GUI/fill texture, the fade overlay, or null when it was
    /// not drawn in the last frame.
    /// </summary>
    static string Overlay() { return Host.DrawList.FirstOrDefault(l => l.StartsWith("Texture GUI/fill")); }

    [Fact]
    public void TheGameFadesInFromBlackThenBackToBlackAfterTheCrash()
    {
        Play.Start("TestScene");
        Play.Frames(25);
        // Twenty-five frames into the fade-in the overlay's draw line ends in half alpha. Thirty
        // frames later it is no longer drawn at all.
        Assert.EndsWith("a=0.5", Overlay());
        Play.Frames(30);
        Assert.Null(Overlay());
        while (!GameSystem.CharacterNode.IsDead && Host.FrameCount < 3000) Host.Frame();
        // The loop above waits at most 3000 frames for the character's death. Sixty frames after
        // it, the overlay is drawn again with no a= part in its line.
        Play.Frames(60);
        Assert.DoesNotContain("a=", Overlay());
    }
}

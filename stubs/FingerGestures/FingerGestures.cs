// Stands in for the outside FingerGestures plug-in (touch gesture recognition), written from the
// game's calls only: the input back end (MouseGestures.cs) subclasses it, and the GUI (GUIManager.cs),
// FGComponent.cs and MoveToFinger.cs listen to its static events. Positions are screen pixels with
// the origin at the bottom left, as the back end reads them.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class FingerGestures : MonoBehaviour
{
    public enum FingerPhase { None, Began, Moved, Stationary, Ended }

    public enum SwipeDirection { Right, Left, Up, Down }

    public class Finger
    {
        internal FingerPhase phase;
        internal Vector2 previousPosition;
        internal Vector2 startPosition;
        internal float startTime;
        internal bool dragging;
        internal bool withOthers;

        internal Finger(int index) { Index = index; }

        public int Index { get; private set; }
        /// <summary>The position read on the last update.</summary>
        public Vector2 Position { get; internal set; }
    }

    /// <summary>The fingers that touch the screen.</summary>
    public interface IFingerList : IEnumerable<Finger> { }

    class FingerList : List<Finger>, IFingerList { }

    /// <summary>A move shorter than this, in pixels, leaves a finger still (a tap, no drag).</summary>
    const float MoveThreshold = 5f;
    const float MaxTapTime = 0.5f;
    const float MinSwipeDistance = 50f;
    /// <summary>Pixels per second.</summary>
    const float MinSwipeVelocity = 200f;

    static readonly FingerList touches = new FingerList();

    public static IFingerList Touches { get { return touches; } }

    public static event Action OnFingersUpdated;
    public static event Action<int, Vector2> OnFingerDown;
    public static event Action<Vector2> OnTap;
    public static event Action<Vector2, SwipeDirection, float> OnSwipe;
    public static event Action<int, Vector2, Vector2> OnFingerDragBegin;
    public static event Action<int, Vector2, Vector2> OnFingerDragMove;
    public static event Action<int, Vector2> OnFingerDragEnd;
    public static event Action<Vector2, Vector2> OnPinchBegin;
    public static event Action<Vector2, Vector2, float> OnPinchMove;
    public static event Action<Vector2, Vector2> OnPinchEnd;
    public static event Action<Vector2, Vector2> OnTwoFingerDragBegin;
    public static event Action<Vector2, Vector2> OnTwoFingerDragMove;
    public static event Action<Vector2> OnTwoFingerDragEnd;

    Finger[] fingers;
    bool twoFingers, pinching, twoFingerDragging;
    float startDistance, lastDistance;
    Vector2 startCenter, lastCenter, last1, last2;

    public abstract int MaxFingers { get; }

    protected abstract FingerPhase GetPhase(Finger finger);

    protected abstract Vector2 GetPosition(Finger finger);

    protected virtual void Start()
    {
        fingers = new Finger[MaxFingers];
        for (int i = 0; i < fingers.Length; i++)
            fingers[i] = new Finger(i);
    }

    void Update()
    {
        touches.Clear();
        foreach (Finger finger in fingers)
        {
            // The phase is read first: the back end compares the new position with the last one.
            finger.phase = GetPhase(finger);
            finger.previousPosition = finger.Position;
            finger.Position = GetPosition(finger);
            if (finger.phase == FingerPhase.Began)
            {
                finger.startPosition = finger.Position;
                finger.startTime = Time.time;
                finger.dragging = false;
                finger.withOthers = false;
            }
            if (finger.phase == FingerPhase.Began || finger.phase == FingerPhase.Moved || finger.phase == FingerPhase.Stationary)
                touches.Add(finger);
        }
        foreach (Finger finger in fingers)
            UpdateFinger(finger);
        UpdateTwoFingers();
        OnFingersUpdated?.Invoke();
    }

    /// <summary>Down, drag, tap and swipe of one finger; a finger that shared the screen with another makes no tap, drag or swipe.</summary>
    void UpdateFinger(Finger finger)
    {
        if (touches.Count > 1 && touches.Contains(finger) && !finger.withOthers)
        {
            finger.withOthers = true;
            if (finger.dragging)
                OnFingerDragEnd?.Invoke(finger.Index, finger.Position);
            finger.dragging = false;
        }
        Vector2 pos = finger.Position;
        Vector2 previous = finger.previousPosition;
        switch (finger.phase)
        {
            case FingerPhase.Began:
                OnFingerDown?.Invoke(finger.Index, pos);
                break;
            case FingerPhase.Moved:
            case FingerPhase.Stationary:
                if (finger.withOthers)
                    break;
                if (finger.dragging)
                {
                    if ((pos - previous).sqrMagnitude > 0f)
                        OnFingerDragMove?.Invoke(finger.Index, pos, pos - previous);
                }
                else if ((pos - finger.startPosition).magnitude > MoveThreshold)
                {
                    finger.dragging = true;
                    OnFingerDragBegin?.Invoke(finger.Index, pos, finger.startPosition);
                }
                break;
            case FingerPhase.Ended:
                if (finger.withOthers)
                    break;
                float duration = Time.time - finger.startTime;
                Vector2 move = pos - finger.startPosition;
                if (finger.dragging)
                    OnFingerDragEnd?.Invoke(finger.Index, pos);
                if (move.magnitude <= MoveThreshold)
                {
                    if (duration <= MaxTapTime)
                        OnTap?.Invoke(pos);
                }
                else if (move.magnitude >= MinSwipeDistance && move.magnitude >= MinSwipeVelocity * duration)
                {
                    SwipeDirection direction;
                    if (Mathf.Abs(move.x) >= Mathf.Abs(move.y))
                        direction = move.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
                    else
                        direction = move.y > 0 ? SwipeDirection.Up : SwipeDirection.Down;
                    OnSwipe?.Invoke(finger.startPosition, direction, duration > 0 ? move.magnitude / duration : float.MaxValue);
                }
                break;
        }
    }

    /// <summary>Pinch (the distance between two fingers changes) and two-finger drag (their middle moves).</summary>
    void UpdateTwoFingers()
    {
        if (touches.Count != 2)
        {
            if (twoFingers)
            {
                twoFingers = false;
                if (pinching)
                    OnPinchEnd?.Invoke(last1, last2);
                if (twoFingerDragging)
                    OnTwoFingerDragEnd?.Invoke(lastCenter);
            }
            return;
        }
        Vector2 pos1 = touches[0].Position;
        Vector2 pos2 = touches[1].Position;
        float distance = Vector2.Distance(pos1, pos2);
        Vector2 center = (pos1 + pos2) * 0.5f;
        if (!twoFingers)
        {
            twoFingers = true;
            pinching = false;
            twoFingerDragging = false;
            startDistance = distance;
            startCenter = center;
        }
        else
        {
            if (pinching)
            {
                if (distance != lastDistance)
                    OnPinchMove?.Invoke(pos1, pos2, distance - lastDistance);
            }
            else if (Mathf.Abs(distance - startDistance) > MoveThreshold)
            {
                pinching = true;
                OnPinchBegin?.Invoke(pos1, pos2);
            }
            if (twoFingerDragging)
            {
                if ((center - lastCenter).sqrMagnitude > 0f)
                    OnTwoFingerDragMove?.Invoke(center, center - lastCenter);
            }
            else if ((center - startCenter).magnitude > MoveThreshold)
            {
                twoFingerDragging = true;
                OnTwoFingerDragBegin?.Invoke(center, startCenter);
            }
        }
        lastDistance = distance;
        lastCenter = center;
        last1 = pos1;
        last2 = pos2;
    }
}

/*
 * Argument types for swipe, pinch and one-finger drag events. Each is filled once by its
 * constructor and only read afterwards, since every setter is private. All but the swipe type
 * carry each point twice, once as a mouse position and once as a finger position. A pinch move
 * reuses the pinch arguments and adds only its Delta. A drag is split into begin, move and end
 * types, whose fields narrow from current and start points, to the current point plus a step, to
 * the final point alone.
 */
using System;
using UnityEngine;

namespace Zalmelix.Core.Events
{
    /// <summary>
    /// Mouse positions are screen GUI coordinates (top-left origin), finger positions are the
    /// FingerGestures ones (bottom-left origin).
    /// </summary>
    public class SwipeEventArgs : EventArgs
    {
        public SwipeEventArgs(Vector2 mousePosition, Vector2 startPosition, float velocity, FingerGestures.SwipeDirection direction)
        {
            MousePosition = mousePosition;
            StartPosition = startPosition;
            Velocity = velocity;
            Direction = direction;
        }

        public Vector2 MousePosition { get; private set; }
        /// <summary>
        /// Unlike MousePosition, nothing in this class ties StartPosition to one of the two
        /// coordinate systems; it keeps whatever point the caller passes.
        /// </summary>
        public Vector2 StartPosition { get; private set; }
        public float Velocity { get; private set; }
        public FingerGestures.SwipeDirection Direction { get; private set; }
    }

    public class PinchEventArgs : EventArgs
    {
        /// <summary>
        /// The two fingers arrive in the same order in both systems. MousePosition1 and
        /// FingerPosition1 describe the same finger only if the caller keeps that order.
        /// </summary>
        public PinchEventArgs(Vector2 mousePosition1, Vector2 mousePosition2, Vector2 fingerPosition1, Vector2 fingerPosition2)
        {
            MousePosition1 = mousePosition1;
            MousePosition2 = mousePosition2;
            FingerPosition1 = fingerPosition1;
            FingerPosition2 = fingerPosition2;
        }

        public Vector2 MousePosition1 { get; private set; }
        public Vector2 MousePosition2 { get; private set; }
        public Vector2 FingerPosition1 { get; private set; }
        public Vector2 FingerPosition2 { get; private set; }
    }

    public class PinchMoveEventArgs : PinchEventArgs
    {
        /// <summary>
        /// Only Delta is new; the four points go through the base constructor, so a move can be
        /// passed wherever a PinchEventArgs is expected.
        /// </summary>
        public PinchMoveEventArgs(Vector2 mousePosition1, Vector2 mousePosition2, Vector2 fingerPosition1, Vector2 fingerPosition2, float delta)
            : base(mousePosition1, mousePosition2, fingerPosition1, fingerPosition2)
        {
            Delta = delta;
        }

        /// <summary>
        /// A single float, so unlike the Vector2 Delta of a finger drag it holds an amount of
        /// change and no direction.
        /// </summary>
        public float Delta { get; private set; }
    }

    public class FingerDragBeginEventArgs : EventArgs
    {
        /// <summary>
        /// Holds both the current point and the start point in each system, so a handler that first
        /// learns of the drag here still knows where the finger first touched.
        /// </summary>
        public FingerDragBeginEventArgs(Vector2 mousePosition, Vector2 mouseStartPosition, Vector2 fingerPosition, Vector2 fingerStartPosition)
        {
            MousePosition = mousePosition;
            MouseStartPosition = mouseStartPosition;
            FingerPosition = fingerPosition;
            FingerStartPosition = fingerStartPosition;
        }

        public Vector2 MousePosition { get; private set; }
        public Vector2 MouseStartPosition { get; private set; }
        public Vector2 FingerPosition { get; private set; }
        public Vector2 FingerStartPosition { get; private set; }
    }

    public class FingerDragMoveEventArgs : EventArgs
    {
        /// <summary>
        /// There are no start points here. A handler that needs the total travel must keep them
        /// from the begin event or add up the Deltas.
        /// </summary>
        public FingerDragMoveEventArgs(Vector2 mousePosition, Vector2 fingerPosition, Vector2 delta)
        {
            MousePosition = mousePosition;
            FingerPosition = fingerPosition;
            Delta = delta;
        }

        public Vector2 MousePosition { get; private set; }
        public Vector2 FingerPosition { get; private set; }
        public Vector2 Delta { get; private set; }
    }

    public class FingerDragEndEventArgs : EventArgs
    {
        /// <summary>
        /// Only the final point is given, with no delta or start. Anything built up during the drag
        /// must already be held by the handler.
        /// </summary>
        public FingerDragEndEventArgs(Vector2 mousePosition, Vector2 fingerPosition)
        {
            MousePosition = mousePosition;
            FingerPosition = fingerPosition;
        }

        public Vector2 MousePosition { get; private set; }
        public Vector2 FingerPosition { get; private set; }
    }
}

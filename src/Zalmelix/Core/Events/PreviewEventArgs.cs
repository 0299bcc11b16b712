/*
 * Argument types for the preview pass, in which one screen GUI point chooses the control. Every
 * type hands that point to the base constructor and then adds the data of its own gesture. The
 * pinch type is the only one that derives this point instead of taking it as given, and it keeps
 * neither of its two mouse points. The scroll type extends the mouse preview with the wheel Delta,
 * while the finger and drag types add their finger-coordinate points.
 */
using System;
using UnityEngine;

namespace Zalmelix.Core.Events
{
    /// <summary>
    /// Base of the events that ControlBase.TunnelEvent passes down the tree; MousePosition is the
    /// screen GUI point that picks the control.
    /// </summary>
    public class PreviewEventArgs : EventArgs
    {
        public PreviewEventArgs(Vector2 mousePosition)
        {
            MousePosition = mousePosition;
        }

        public Vector2 MousePosition { get; private set; }
    }

    public class PreviewMouseEventArgs : PreviewEventArgs
    {
        /// <summary>
        /// Adds nothing to the base; its distinct type is what lets a receiver tell a mouse preview
        /// from a finger or pinch one by a type check.
        /// </summary>
        public PreviewMouseEventArgs(Vector2 mousePosition)
            : base(mousePosition)
        { }
    }

    public class PreviewMouseScrollEventArgs : PreviewMouseEventArgs
    {
        /// <summary>
        /// Derives from the mouse preview rather than from the base, so a check for
        /// PreviewMouseEventArgs also matches a wheel preview.
        /// </summary>
        public PreviewMouseScrollEventArgs(Vector2 mousePosition, float delta)
            : base(mousePosition)
        {
            Delta = delta;
        }

        public float Delta { get; private set; }
    }

    public class PreviewFingerEventArgs : PreviewEventArgs
    {
        public PreviewFingerEventArgs(Vector2 mousePosition, Vector2 fingerPosition)
            : base(mousePosition)
        {
            FingerPosition = fingerPosition;
        }

        public Vector2 FingerPosition { get; private set; }
    }

    /// <summary>
    /// The pinch picks the control under the point halfway between the two fingers.
    /// </summary>
    public class PreviewPinchEventArgs : PreviewEventArgs
    {
        /// <summary>
        /// For mouse points (100, 40) and (140, 80), the base gets 0.5 * (240, 120) = (120, 60).
        /// The two mouse points themselves are not stored; only the finger points are.
        /// </summary>
        public PreviewPinchEventArgs(Vector2 mousePosition1, Vector2 mousePosition2, Vector2 fingerPosition1, Vector2 fingerPosition2)
            : base(0.5f * (mousePosition1 + mousePosition2))
        {
            FingerPosition1 = fingerPosition1;
            FingerPosition2 = fingerPosition2;
        }

        public Vector2 FingerPosition1 { get; private set; }
        public Vector2 FingerPosition2 { get; private set; }
    }

    public class PreviewFingerDragEventArgs : PreviewEventArgs
    {
        /// <summary>
        /// The mouse start point is only stored. The control is picked by the current
        /// mousePosition, not by where the drag began.
        /// </summary>
        public PreviewFingerDragEventArgs(Vector2 mousePosition, Vector2 mouseStartPosition, Vector2 fingerPosition, Vector2 fingerStartPosition)
            : base(mousePosition)
        {
            MouseStartPosition = mouseStartPosition;
            FingerPosition = fingerPosition;
            FingerStartPosition = fingerStartPosition;
        }

        public Vector2 MouseStartPosition { get; private set; }
        public Vector2 FingerPosition { get; private set; }
        public Vector2 FingerStartPosition { get; private set; }
    }
}

using System;
using UnityEngine;

namespace Zalmelix.Core.Events
{
    /// <summary>
    /// Pointer position in screen GUI coordinates and the button of a mouse event. A handler sets
    /// Consumed when it has acted on the event.
    /// </summary>
    public class MouseEventArgs : EventArgs
    {
        public MouseEventArgs(Vector2 mousePosition, MouseButton button)
        {
            MousePosition = mousePosition;
            Button = button;
        }

        public Vector2 MousePosition { get; private set; }
        public MouseButton Button { get; private set; }
        public bool Consumed { get; set; }
    }

    /// <summary>
    /// A wheel turn; Delta is the vertical wheel delta.
    /// </summary>
    public class MouseScrollEventArgs : MouseEventArgs
    {
        public MouseScrollEventArgs(Vector2 mousePosition, MouseButton button, float delta)
            : base(mousePosition, button)
        {
            Delta = delta;
        }

        public float Delta { get; private set; }
    }
}

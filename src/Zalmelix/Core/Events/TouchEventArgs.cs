using System;
using UnityEngine;

namespace Zalmelix.Core
{
    /// <summary>
    /// A finger event: the point in screen GUI coordinates (top-left origin) and as FingerGestures
    /// gave it (bottom-left origin).
    /// </summary>
    public class TouchEventArgs : EventArgs
    {
        public TouchEventArgs(Vector2 mousePosition, Vector2 fingerPosition)
        {
            MousePosition = mousePosition;
            FingerPosition = fingerPosition;
        }

        public Vector2 MousePosition { get; private set; }
        public Vector2 FingerPosition { get; private set; }
    }
}

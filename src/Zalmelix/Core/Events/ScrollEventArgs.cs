using System;

namespace Zalmelix.Core.Events
{
    /// <summary>
    /// A scroll bar step: the value before and after it.
    /// </summary>
    public class ScrollEventArgs : EventArgs
    {
        public ScrollEventArgs(float oldValue, float newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public float OldValue { get; private set; }
        public float NewValue { get; private set; }
    }
}

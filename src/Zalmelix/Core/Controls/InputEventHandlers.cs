using Zalmelix.Core.Events;

namespace Zalmelix.Core.Controls
{
    /// <summary>
    /// Represents the method that will handle scroll event from mouse, or "two finger drag" event on mobile platform.
    /// </summary>
    public delegate void MouseScrollEventHandler(object sender, MouseScrollEventArgs e);
    /// <summary>
    /// Represents the method that will handle swipe event.
    /// </summary>
    public delegate void SwipeEventHandler(object sender, SwipeEventArgs e);
    /// <summary>
    /// Represents the method that will handle pinch event.
    /// </summary>
    public delegate void PinchEventHandler(object sender, PinchEventArgs e);
    /// <summary>
    /// Represents the method that will handle pinch move event.
    /// </summary>
    public delegate void PinchMoveEventHandler(object sender, PinchMoveEventArgs e);
    /// <summary>
    /// Represents the method that will handle preview mouse scroll event.
    /// </summary>
    public delegate void PreviewMouseScrollEventHandler(object sender, PreviewMouseScrollEventArgs e);
    /// <summary>
    /// Represents the method that will handle preview touch event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="PreviewFingerEventArgs"/> that contains the event data.</param>
    public delegate void PreviewTouchEventHandler(object sender, PreviewFingerEventArgs e);
    /// <summary>
    /// Represents the method that will handle preview pinch event.
    /// </summary>
    public delegate void PreviewPinchEventHandler(object sender, PreviewPinchEventArgs e);
}

using Zalmelix.Core.Events;

namespace Zalmelix.Core.Controls
{
    /// <summary>
    /// Represents the method that will handle mouse event.
    /// </summary>
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    /// <summary>
    /// Represents the method that will handle key event.
    /// </summary>
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
    /// <summary>
    /// Represents the method that will handle touch event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">A <see cref="TouchEventArgs"/> that contains the event data.</param>
    public delegate void TouchEventHandler(object sender, TouchEventArgs e);
    /// <summary>
    /// Represents the method that will handle mouse event.
    /// </summary>
    public delegate void PreviewMouseEventHandler(object sender, PreviewMouseEventArgs e);
}

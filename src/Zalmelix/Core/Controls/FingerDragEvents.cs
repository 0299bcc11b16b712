using Zalmelix.Core.Events;

namespace Zalmelix.Core.Controls
{
    /// <summary>
    /// Represents the method that will handle drag "begin" event on mobile platform.
    /// </summary>
    public delegate void FingerDragBeginEventHandler(object sender, FingerDragBeginEventArgs e);
    /// <summary>
    /// Represents the method that will handle drag "move" event on mobile platform.
    /// </summary>
    public delegate void FingerDragMoveEventHandler(object sender, FingerDragMoveEventArgs e);
    /// <summary>
    /// Represents the method that will handle drag "end" event on mobile platform.
    /// </summary>
    public delegate void FingerDragEndEventHandler(object sender, FingerDragEndEventArgs e);
    /// <summary>
    /// Represents the method that will handle preview drag event.
    /// </summary>
    public delegate void PreviewFingerDragEventHandler(object sender, PreviewFingerDragEventArgs e);
}

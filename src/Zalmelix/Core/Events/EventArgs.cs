using UnityEngine;

namespace Zalmelix.Core.Events
{
    /// <summary>
    /// None comes first, so a default MouseButton means no button.
    /// </summary>
    public enum MouseButton
    {
        None,
        Left,
        Right,
        Middle,
    }

    /// <summary>
    /// 터널링 이벤트를 발생시킬 수 있는 이벤트 종류입니다.
    /// </summary>
    public enum TunnelEventType
    {
        /// <summary>
        /// Mouse, pinch, drag and swipe events appear here; there is no move or end member.
        /// </summary>
        MouseDown,
        MouseUp,
        MouseScroll,
        Tap,
        PinchBegin,
        TwoFingerDragBegin,
        Swipe,
        FingerDragBegin
    }
}

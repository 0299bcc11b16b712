/*
 * A horizontal scroll bar. On each update it matches its height to the negative button, pins the
 * two buttons to the left and right ends, and sets the track rectangle between them. It then sizes
 * and places the thumb from Min, Max, Value and DefaultScrollDelta. Dragging the thumb inverts
 * that placement, mapping the thumb's new left edge back to a Value.
 */
using Zalmelix.Core;
using Zalmelix.Core.Controls;
using System;
using UnityEngine;

namespace Zalmelix.Common.Controls
{
    public class HorizontalScrollBar : ScrollBar
    {
        [Obsolete("Use styleName approach")]
        public HorizontalScrollBar(string styleName, GUIStyle negativeStyle, GUIStyle positiveStyle, GUIStyle thumbStyle,
                                   GUIStyle backgroundStyle, float defaultScrollDelta)
            : base(styleName, negativeStyle, positiveStyle, thumbStyle, backgroundStyle, defaultScrollDelta)
        {

        }

        public HorizontalScrollBar(string styleName, float defaultScrollDelta)
            : this(styleName, GUIStyleProvider.Current["horizontalScrollBar_negative", styleName],
                   GUIStyleProvider.Current["horizontalScrollBar_positive", styleName],
                   GUIStyleProvider.Current["horizontalScrollBar_thumb", styleName],
                   GUIStyleProvider.Current["horizontalScrollBar_background", styleName],
                   defaultScrollDelta)
        {
        }

        public HorizontalScrollBar(string styleName)
            : this(styleName, 5)
        {
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            //Normalize the height to the button height, and positions the buttons properly.
            this.Height = NegativeButton.Height;
            NegativeButton.LeftTop = Vector2.zero;
            PositiveButton.Top = 0;
            PositiveButton.Left = this.Width - PositiveButton.Width;
            // The track starts one unit inside the negative button and ends where the positive
            // button begins.
            this.backgroundRect = new Rect(NegativeButton.Width - 1, 0f, Width - (NegativeButton.Width + PositiveButton.Width) + 1, Height);

            UpdateScrollThumb();
        }

        private void UpdateScrollThumb()
        {
            var scrollBarWidth = Width - NegativeButton.Width - PositiveButton.Width;
            // Thumb width is the track width times DefaultScrollDelta over the range count; e.g.
            // Width 200 with buttons 20 wide gives a 160 track, and Min 0, Max 15 and delta 5 give
            // 160 / 16 * 5 = 50, then clamped between MinThumbSize and the track width.
            var thumbWidth = scrollBarWidth / (1.0f + Max - Min) * DefaultScrollDelta;

            if (thumbWidth < MinThumbSize) thumbWidth = MinThumbSize;
            if (thumbWidth > scrollBarWidth) thumbWidth = scrollBarWidth;

            ScrollThumb.Width = thumbWidth;
            ScrollThumb.Top = 0f;

            // Value at Min puts the thumb at the track start and at Max at its end; with Value 15
            // above, the left edge is 20 + 110 = 130. Equal Max and Min would divide by zero, so
            // the thumb is placed at the start instead.
            if (Max != Min)
            {
                ScrollThumb.Left = NegativeButton.Width + (scrollBarWidth - thumbWidth) * (Value - Min) / (Max - Min);
            }
            else
            {
                ScrollThumb.Left = NegativeButton.Width;
            }
        }

        protected override void OnScrollThumbDrag(Vector2 delta)
        {
            var availableWidth = (Width - NegativeButton.Width - PositiveButton.Width);
            var thumbWidth = this.ScrollThumb.Width;

            // With Max 15 and the 110 of free width from above, a left edge of 75 maps to (75 -
            // 20) * 15 / 110 = 7.5. When the thumb fills the track there is no free width, and the
            // value is left unchanged.
            if (availableWidth > thumbWidth)
                this.Value = (ScrollThumb.Left + delta.x - NegativeButton.Width) * (Max - Min) / (availableWidth - thumbWidth) + Min;
        }
    }
}

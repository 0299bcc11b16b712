using System;
using Zalmelix.Common.Controls;
using Zalmelix.Core;
using Zalmelix.Core.Events;
using UnityEngine;

namespace Zalmelix.Common.Controls
{
    /// <summary>
    /// Represents a standard Vertical Scroll Bar (scroll bar whose scroll thumb
    /// moves along the Y-axis).
    /// </summary>
    public class VerticalScrollBar : ScrollBar
    {
        [Obsolete("Use styleName approach")]
        public VerticalScrollBar(string styleName, GUIStyle negativeStyle, GUIStyle positiveStyle, GUIStyle thumbStyle, GUIStyle backgroundStyle, float defaultScrollDelta)
            : base(styleName, negativeStyle, positiveStyle, thumbStyle, backgroundStyle, defaultScrollDelta)
        { }

        public VerticalScrollBar(string styleName, float defaultScrollDelta)
            : this(styleName,
            GUIStyleProvider.Current["verticalScrollBar_negative", styleName],
            GUIStyleProvider.Current["verticalScrollBar_positive", styleName],
            GUIStyleProvider.Current["verticalScrollBar_thumb", styleName],
            GUIStyleProvider.Current["verticalScrollBar_background", styleName],
            defaultScrollDelta)
        { }

        public VerticalScrollBar(string styleName)
            : this(styleName, 5f)
        { }

        protected override void OnUpdate()
        {
            base.OnUpdate();

            //Normalize the width to the button width, and positions the buttons properly.
            this.Width = NegativeButton.Width;
            // Layout from top: negative button, track, then the positive button flush with the
            // bottom.
            NegativeButton.LeftTop = Vector2.zero;
            PositiveButton.Left = 0;
            PositiveButton.Top = this.Height - PositiveButton.Height;
            // The track overlaps each neighbouring button by 1 pixel so no gap shows between them.
            this.backgroundRect = new Rect(0f, NegativeButton.Height - 1, Width, Height - (NegativeButton.Height + PositiveButton.Height) + 1);

            UpdateScrollThumb();
        }

        private void UpdateScrollThumb()
        {
            var scrollBarHeight = Height - NegativeButton.Height - PositiveButton.Height;
            // The thumb is sized to the share of the range one DefaultScrollDelta covers. For
            // example, a 100 px track with Min 0, Max 9 and delta 5 gives 100/10*5 = 50 px.
            var thumbHeight = scrollBarHeight / (1.0f + Max - Min) * DefaultScrollDelta;

            // Check for a very narrow scroll delta, and for a range no longer than the delta, whose
            // thumb fills the track.
            if (thumbHeight < MinThumbSize) thumbHeight = MinThumbSize;
            if (thumbHeight > scrollBarHeight) thumbHeight = scrollBarHeight;

            // Setting the scroll thumb height.
            ScrollThumb.Height = thumbHeight;
            ScrollThumb.Left = 0f;

            // Avoids dividing by zero when the range is empty.
            if (Max != Min)
            {
                ScrollThumb.Top = NegativeButton.Height + (scrollBarHeight - thumbHeight) * (Value - Min) / (Max - Min);
            }
            else
            {
                ScrollThumb.Top = NegativeButton.Height;
            }
        }

        protected override void OnScrollThumbDrag(Vector2 delta)
        {
            var availableHeight = (Height - NegativeButton.Height - PositiveButton.Height);
            var thumbHeight = this.ScrollThumb.Height;

            // This is the inverse of the thumb placement in UpdateScrollThumb: the thumb's top
            // offset within the free track space maps linearly onto Min..Max. A thumb that fills
            // the track has no free space to move in.
            if (availableHeight > thumbHeight)
                this.Value = (ScrollThumb.Top + delta.y - NegativeButton.Height) * (Max - Min) / (availableHeight - thumbHeight) + Min;
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            // A release above or below the thumb pages by DefaultScrollDelta *
            // LargeIncrementMultiplier.
            if (e.MousePosition.y < ScrollThumb.ScreenLeftTop.y)
            {
                this.Value -= DefaultScrollDelta * LargeIncrementMultiplier;
            }
            else if (e.MousePosition.y > ScrollThumb.ScreenLeftTop.y + ScrollThumb.Height)
            {
                this.Value += DefaultScrollDelta * LargeIncrementMultiplier;
            }

            base.OnMouseUp(e);
        }
    }
}

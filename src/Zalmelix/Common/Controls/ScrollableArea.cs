/*
 * A control with a scrollable content area and optional vertical and horizontal scroll bars, each
 * laid out in its own container. Layout takes the rect from GetMaxBounds, decides each bar's
 * visibility from its ScrollVisible policy, and sets each bar's range so the far edge of that rect
 * can reach the area's edge. It then splits the control's size between the area and the bar
 * strips. A change to either bar's Value moves the area container's Origin to the pair of bar
 * values, so scrolling works by shifting the origin. The mouse wheel drives only the vertical bar.
 */
using System;
using Zalmelix.Core.Controls;
using Zalmelix.Core.Events;
using UnityEngine;
using Zalmelix.Core;

namespace Zalmelix.Common.Controls
{
    public class ScrollableArea : LayoutControl
    {
        #region Subtypes
        /// <summary>
        /// Auto shows a bar only when the content is larger than the area on that axis. Always and
        /// Hidden ignore the content.
        /// </summary>
        public enum ScrollVisible
        {
            Auto, Always, Hidden
        }
        private static class LayoutPart
        {
            public const Int32 Area = 0;
            public const Int32 VerticalScroll = 1;
            public const Int32 HorizontalScroll = 2;
        }

        #endregion

        private ScrollVisible horizontalBarVisible;
        private ScrollVisible verticalBarVisible;

        protected HorizontalScrollBar horizontalScrollBar;
        protected VerticalScrollBar verticalScrollBar;

        public ScrollableArea(String styleName, ScrollVisible verticalBarVisible, ScrollVisible horizontalBarVisible)
            : base(styleName)
        {
            //part 0 - main area
            //part 1 - vertical scroll bar
            //part 2 - horizontal scroll bar

            AddLayoutContainer(new Container(), LayoutPart.Area);
            AddLayoutContainer(new Container(), LayoutPart.VerticalScroll);
            AddLayoutContainer(new Container(), LayoutPart.HorizontalScroll);

            this.verticalBarVisible = verticalBarVisible;
            this.horizontalBarVisible = horizontalBarVisible;

            verticalScrollBar = new VerticalScrollBar(styleName);
            horizontalScrollBar = new HorizontalScrollBar(styleName);
            AddChild(verticalScrollBar, LayoutPart.VerticalScroll);
            AddChild(horizontalScrollBar, LayoutPart.HorizontalScroll);
            verticalScrollBar.ValueChanged += new EventHandler(scrollBar_ValueChanged);
            horizontalScrollBar.ValueChanged += new EventHandler(scrollBar_ValueChanged);
            verticalScrollBar.VisibledChanged += new EventHandler(scrollBar_VisibledChanged);
            horizontalScrollBar.VisibledChanged += new EventHandler(scrollBar_VisibledChanged);
        }
        public ScrollableArea(String styleName, ScrollVisible verticalBarVisible)
            : this(styleName, verticalBarVisible, ScrollVisible.Auto) { }
        public ScrollableArea(String styleName)
            : this(styleName, ScrollVisible.Auto) { }
        public ScrollableArea(ScrollVisible verticalBarVisible, ScrollVisible horizontalBarVisible)
            : this(string.Empty, verticalBarVisible, horizontalBarVisible) { }
        public ScrollableArea(ScrollVisible verticalBarVisible)
            : this(verticalBarVisible, ScrollVisible.Auto) { }
        public ScrollableArea()
            : this(ScrollVisible.Auto) { }


        /// <summary>
        /// x is the horizontal bar and y the vertical bar. Each part is clamped by its bar's range
        /// and moves the area through ValueChanged.
        /// </summary>
        public Vector2 ScrollValue
        {
            get { return new Vector2(horizontalScrollBar.Value, verticalScrollBar.Value); }
            set
            {
                horizontalScrollBar.Value = value.x;
                verticalScrollBar.Value = value.y;
            }
        }
        public Single DefaultVerticalDelta
        {
            get { return verticalScrollBar.DefaultScrollDelta; }
            set { verticalScrollBar.DefaultScrollDelta = value; }
        }
        public Single DefaultHorizontalDelta
        {
            get { return horizontalScrollBar.DefaultScrollDelta; }
            set { horizontalScrollBar.DefaultScrollDelta = value; }
        }

        public Single AreaWidth { get { return containers[LayoutPart.Area].Width; } }
        public Single AreaHeight { get { return containers[LayoutPart.Area].Height; } }
        public GUIStyle BackgroundStyle { get; set; }


        /// <summary>
        /// The origin is zeroed directly because setting ScrollValue raises ValueChanged only if a
        /// bar's value actually changes. If 0 lies outside a bar's range, the clamped value is then
        /// applied to the origin instead.
        /// </summary>
        public void ResetToOrigin()
        {
            containers[LayoutPart.Area].Origin = Vector2.zero;
            ScrollValue = Vector2.zero;
        }

        private Boolean IsHorizontalBarVisibility(ControlRect contentRect)
        {
            switch (horizontalBarVisible)
            {
                case ScrollVisible.Hidden: return false;
                case ScrollVisible.Always: return true;
                default:
                    // Strictly greater: content exactly as wide as the area shows no bar.
                    return contentRect.Width > AreaWidth;
            }
        }
        private Boolean IsVerticalBarVisibility(ControlRect contentRect)
        {
            switch (verticalBarVisible)
            {
                case ScrollVisible.Hidden: return false;
                case ScrollVisible.Always: return true;
                default:
                    return contentRect.Height > AreaHeight;
            }
        }

        private void scrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Both axes are reapplied whichever bar changed, so Origin always mirrors the current
            // pair of bar values.
            containers[LayoutPart.Area].Origin = new Vector2(horizontalScrollBar.Value, verticalScrollBar.Value);
        }


        private void scrollBar_VisibledChanged(object sender, EventArgs e)
        {
            if (ScrollVisibilityChanged != null)
                ScrollVisibilityChanged(sender, EventArgs.Empty);
        }


        protected override void OnPreviewMouseScroll(PreviewMouseScrollEventArgs e)
        {
            // Adds the wheel delta straight to the vertical value, clamped by the bar's range,
            // before the base handling runs.
            verticalScrollBar.Value += e.Delta;
            base.OnPreviewMouseScroll(e);
        }
        protected override void Layout()
        {
            // AreaWidth and AreaHeight, read below, still hold the area container's size from the
            // previous Layout, because the container is resized only at the end of this method.
            ControlRect area = GetMaxBounds();

            verticalScrollBar.Visible = IsVerticalBarVisibility(area);
            horizontalScrollBar.Visible = IsHorizontalBarVisibility(area);

            // Range example: content from Top 0 to Bottom 500 in a 200-high area gives Min 0 and
            // Max 300, so the bottom edge can be scrolled to the area's bottom.
            verticalScrollBar.Min = -area.Top;
            verticalScrollBar.Max = area.Bottom - AreaHeight;
            verticalScrollBar.Height = AreaHeight;

            horizontalScrollBar.Min = -area.Left;
            horizontalScrollBar.Max = area.Right - AreaWidth;
            horizontalScrollBar.Width = AreaWidth;

            Container content = containers[LayoutPart.Area];
            Container contentV = containers[LayoutPart.VerticalScroll];
            Container contentH = containers[LayoutPart.HorizontalScroll];

            // A hidden bar's strip collapses to zero height, so the area takes its space.
            if (horizontalScrollBar.Visible)
                contentH.Height = horizontalScrollBar.Height;
            else
                contentH.Height = 0;

            contentH.Bottom = Height;

            // The vertical strip stops above the horizontal one, so the two strips do not overlap
            // in the corner.
            contentV.Height = Height - contentH.Height;

            if (verticalScrollBar.Visible)
                contentV.Width = verticalScrollBar.Width;
            else
                contentV.Width = 0;

            contentV.Right = Width;


            // Example: a 300 by 200 control with both bars visible and 16-pixel bars gives a 284
            // by 184 area.
            content.Size = new Vector2(Width - contentV.Width, Height - contentH.Height);

        }
        protected override void Paint()
        {
            if (BackgroundStyle != null)
                BackgroundStyle.Draw(DisplayRectangle.AsUnityRect, GUIContent.none, false, false, false, false);
        }
        /// <summary>
        /// Forwarded from either bar's VisibledChanged, with that bar as sender.
        /// </summary>
        public event EventHandler ScrollVisibilityChanged;
    }
}

/*
 * A slider whose thumb moves along the Y axis, with Min at the bottom and Max at the top. OnUpdate
 * centers a background strip on the thumb and places the thumb from Value. Dragging and clicking
 * turn a position back into Value by inverting that mapping.
 */
using Zalmelix.Common.Controls;
using Zalmelix.Core;
using Zalmelix.Core.Events;
using UnityEngine;

namespace Zalmelix.Common.Controls
{
    public class VerticalSlider : Slider
    {
        public VerticalSlider()
            : this(string.Empty) { }

        public VerticalSlider(string styleName)
            : base(styleName, GUIStyleProvider.Current["verticalSlider_thumb", styleName],
            GUIStyleProvider.Current["verticalSlider_background", styleName])
        {
            this.Width = GUIStyleProvider.Current["verticalSlider_thumb", styleName].fixedWidth;
        }

        protected override void OnUpdate()
        {
            // The background is narrowed to the background style's fixed width and centered
            // horizontally on the thumb, before the base update runs.
            this.backgroundRect = this.DisplayRectangle.AsUnityRect;
            //Normalize the width to the thumb width
            this.backgroundRect.width = backgroundStyle.fixedWidth;
            this.backgroundRect.x += SliderThumb.Center.x - this.backgroundRect.width / 2.0f;
            base.OnUpdate();

            UpdateSliderThumb();
        }

        private void UpdateSliderThumb()
        {
            var barLength = this.Height;
            var thumbLength = SliderThumb.Height;

            SliderThumb.Left = 0f;

            if (Max != Min)
            {
                // Example: Height 100, thumb 20, range 0..10 and Value 5 give Bottom = 100 - 80 *
                // 0.5 = 60.
                SliderThumb.Bottom = barLength - (barLength - thumbLength) * (Value - Min) / (Max - Min);
            }
            else
            {
                SliderThumb.Bottom = barLength;
            }
        }

        protected override void OnSliderThumbDrag(Vector2 delta)
        {
            var barLength = this.Height;
            var thumbLength = this.SliderThumb.Height;

            this.Value = (this.SliderThumb.Bottom + delta.y - barLength) * (Max - Min) / (thumbLength - barLength) + Min;
        }

        public override void OnMouseClick(MouseEventArgs e)
        {
            var localPos = ScreenToClient(e.MousePosition);
            var barLength = this.Height;
            var thumbLength = this.SliderThumb.Height;

            // Centers the thumb on the click: clicking at y 50 in the example above gives (50 -
            // 100 + 10) * 10 / -80 = 5.
            this.Value = (localPos.y - barLength + thumbLength / 2.0f) * (Max - Min) / (thumbLength - barLength) + Min;
            base.OnMouseClick(e);
        }
    }
}

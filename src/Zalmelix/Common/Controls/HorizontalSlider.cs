/*
 * Horizontal slider that maps Value between Min and Max to the thumb's left offset, and maps x
 * positions back to Value. The travel distance is the control width minus the thumb width.
 * OnUpdate builds a fixed-height background strip, runs the base update, and then places the thumb
 * from Value. Dragging and clicking turn horizontal positions back into Value using the same
 * travel distance.
 */
namespace Zalmelix.Common.Controls
{
    using Zalmelix.Core;
    using Zalmelix.Core.Events;
    using UnityEngine;

    public class HorizontalSlider : Slider
    {
        public HorizontalSlider() : this(string.Empty) {}
        public HorizontalSlider(string styleName)
            : base(styleName, GUIStyleProvider.Current["horizontalSlider_thumb", styleName], GUIStyleProvider.Current["horizontalSlider_background", styleName])
        {
            Height = GUIStyleProvider.Current["horizontalSlider_thumb", styleName].fixedHeight;
        }

        protected override void OnUpdate()
        {
            backgroundRect = DisplayRectangle.AsUnityRect;
            backgroundRect.height = backgroundStyle.fixedHeight;
            // Moves the strip down so its middle lines up with the thumb's centre y.
            backgroundRect.y += (SliderThumb.Center.y - backgroundRect.height / 2);

            base.OnUpdate();
            UpdateSliderThumb();
        }

        private void UpdateSliderThumb()
        {
            float width = Width;
            float sliderThumbWidth = SliderThumb.Width;
            SliderThumb.Top = 0f;

            // Equal Min and Max would divide by zero, so the thumb is pinned left. Example: width
            // 100, thumb 20, range 0–10, Value 5 gives Left = 80*5/10 = 40.
            if (Max != Min)
                SliderThumb.Left = (width - sliderThumbWidth) * (Value - Min) / (Max - Min);
            else
                SliderThumb.Left = 0;
        }

        protected override void OnSliderThumbDrag(Vector2 delta)
        {
            float width = Width;
            float sliderThumbWidth = SliderThumb.Width;

            // Inverse of UpdateSliderThumb, applied to the thumb's current left plus the
            // horizontal drag delta.
            Value = (SliderThumb.Left + delta.x) * (Max - Min) / (width - sliderThumbWidth) + Min;
        }

        public override void OnMouseClick(MouseEventArgs e)
        {
            Vector2 localPos = ScreenToClient(e.MousePosition);
            float width = Width;
            float sliderThumbWidth = SliderThumb.Width;
            // Subtracting half the thumb width centres the thumb on the click. With the same
            // numbers, a click at x 50 gives (50-10)*10/80 = 5.
            Value = (localPos.x - sliderThumbWidth / 2) * (Max - Min) / (width - sliderThumbWidth) + Min;

            base.OnMouseClick(e);
        }
    }
}

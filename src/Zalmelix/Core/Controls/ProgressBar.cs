/*
 * A bar drawn twice with one style. First the normal state covers the whole control; then the
 * hover state is clipped to a fill rectangle whose width is Progress times Width. The fill
 * rectangle tracks the control's position and size through the location and size callbacks.
 */
using System;
using UnityEngine;
using Zalmelix.Core;
using Zalmelix.Core.Events;

namespace Zalmelix.Core.Controls
{
    public class ProgressBar : Control
    {
        private Single progress;
        #region Constructors

        public ProgressBar(String styleName, GUIStyle style)
            : base(styleName)
        {
            this.Style = style;
            // Takes the style's fixed height unless the style stretches vertically.
            if (!style.stretchHeight)
                Height = style.fixedHeight;
        }
        public ProgressBar()
            : this(string.Empty) { }
        public ProgressBar(String styleName)
            : this(styleName, GUIStyleProvider.Current["progressBar", styleName]) { }
        public ProgressBar(GUIStyle style)
            : this(string.Empty, style) { }
        #endregion
        public GUIStyle Style { get; set; }
        public Single Progress
        {
            get { return progress; }
            set
            {

                // Clamped to 0..1. With Width 200, a progress of 0.25 gives a fill 50 wide.
                progress = Mathf.Clamp(value, 0f, 1f);
                progressRect.width = progress * Width;
            }
        }
        protected override void OnLocationChanged()
        {
            progressRect.x = Left;
            progressRect.y = Top;
            base.OnLocationChanged();
        }
        public override void OnSizeChanged()
        {
            progressRect.height = Height;
            progressRect.width = progress * Width;
            base.OnSizeChanged();
        }
        protected override void Paint()
        {

            Style.Draw(DisplayRectangle.AsUnityRect, GUIContent.none, false, false, false, false);
            GUI.BeginGroup(progressRect);
            // Drawn at full size inside the clipped group, so the fill image is cut off at the
            // progress edge rather than squeezed.
            Style.Draw(new Rect(0, 0, DisplayRectangle.Width, DisplayRectangle.Height), GUIContent.none, true, false, false, false);
            GUI.EndGroup();
   
        }
        private Rect progressRect = new Rect();
    }
}

/*
 * Label that draws under a scale transform around one of its location points. While disabled, it
 * draws tinted a fixed white with 60% alpha. Paint saves the GUI matrix and colour, applies its
 * own, lets Label.Paint draw, and then restores both.
 */
using Zalmelix.Core.Controls;
using UnityEngine;

namespace Zalmelix.Common.Controls
{
    public class LabelScaleAroundPivotPoint : Label
    {
        public LabelScaleAroundPivotPoint(GUIStyle style, Vector2 scale, ControlLocationType scalePivotPoint) : base(style)
        {
            Scale = scale;
            ScalePivotPoint = scalePivotPoint;
        }

        public Vector2 Scale { get; set; }
        public ControlLocationType ScalePivotPoint { get; set; }

        public Color DisabledColor
        {
            get { return new Color(1, 1, 1, 0.60f); }
        }

        protected override void Paint()
        {
            Matrix4x4 oldMatrix = GUI.matrix;
            GUIUtility.ScaleAroundPivot(Scale, ControlMetrics.GetControlPosition(this, ScalePivotPoint));

            Color color = GUI.color;

            if (Enabled == false)
                GUI.color = DisabledColor;

            base.Paint();

            // The colour is restored only on the path that replaced it.
            if (Enabled == false)
                GUI.color = color;

            GUI.matrix = oldMatrix;
        }
    }
}

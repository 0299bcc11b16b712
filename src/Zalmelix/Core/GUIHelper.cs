using Zalmelix.Core.Controls;
using Zalmelix.Core.Events;
using UnityEngine;

namespace Zalmelix.Core
{
    public static class GUIHelper
    {
        /// <summary>
        /// Unity numbers the buttons 0 left, 1 right, 2 middle; any other index gives None.
        /// </summary>
        public static MouseButton MouseButtonIndexToMouseButton(int unityButtonIndex)
        {
            switch (unityButtonIndex)
            {
                case 0: return MouseButton.Left;
                case 1: return MouseButton.Right;
                case 2: return MouseButton.Middle;
                default: return MouseButton.None;
            }
        }

        /// <summary>
        /// A style for the text that goes with a control's style: no background and no fixed size,
        /// only the text colours of the normal, hover and active states.
        /// </summary>
        public static GUIStyle NeedTextStyle(this GUIStyle style)
        {
            GUIStyle textStyle = new GUIStyle(GUIStyle.none);
            textStyle.normal.textColor = style.normal.textColor;
            textStyle.hover.textColor = style.hover.textColor;
            textStyle.active.textColor = style.active.textColor;
            return textStyle;
        }

        /// <summary>
        /// Draws the style in its normal state tinted with color; GUI.color is restored afterwards.
        /// </summary>
        public static void GUIStyleStatelessDrawWithGuiColor(ControlRect rect, GUIStyle style, GUIContent content, Color color)
        {
            Color oldColor = GUI.color;
            GUI.color = color;
            style.Draw(rect.AsUnityRect, content, false, false, false, false);
            GUI.color = oldColor;
        }

        public static void GUIStyleStatelessDrawWithGuiColor(ControlRect rect, GUIStyle style, string text, Color color)
        {
            Color oldColor = GUI.color;
            GUI.color = color;
            style.Draw(rect.AsUnityRect, text, false, false, false, false);
            GUI.color = oldColor;
        }
    }
}

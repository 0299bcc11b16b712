/*
 * A clickable control that draws a GUIContent with a GUIStyle, taking its hover and pressed states
 * from ButtonBase. Every constructor chains down to a private one that sets the bounds, the style
 * and an empty content. The style comes either from the style provider by name under "button" or
 * directly from the caller. Changing Text, or turning AutoSize on, resizes the control to the
 * style's measured size of the content.
 */
using System;
using Zalmelix.Core;
using Zalmelix.Core.Controls;
using UnityEngine;

namespace Zalmelix.Common.Controls
{
    public class Button : ButtonBase
    {
        private bool autoSize;

        private Button(string styleName, GUIStyle style, Vector2 leftTop, Vector2 size)
            : base(styleName)
        {
            bounds = new ControlRect(leftTop, size);
            Style = style;
            Content = new GUIContent(String.Empty);
        }

        /// <summary>
        /// Sizes the button to the style's normal background, or to zero when the style or that
        /// background is null, so a button without a background starts with no size.
        /// </summary>
        private Button(string styleName, GUIStyle style, Vector2 leftTop)
            : this(styleName, style, leftTop, (style == null || style.normal.background == null) ? Vector2.zero : style.normal.background.Size())
        {
        }
        
        public Button(string styleName)
            : this(styleName, GUIStyleProvider.Current["button", styleName], Vector2.zero)
        {
        }

        public Button()
            : this(String.Empty)
        {
        }

        public Button(GUIStyle style, Vector2 leftTop)
            : this(String.Empty, style, leftTop)
        {
        }

        public Button(GUIStyle style)
            : this(style, Vector2.zero)
        {
        }

        public event EventHandler TextChanged;

        public bool AutoSize
        {
            get { return autoSize; }
            set
            {
                // Only a real change recalculates; turning AutoSize off leaves the current size as
                // it is.
                if (autoSize != value)
                {
                    autoSize = value;
                    RecalculateBounds();
                }
            }
        }

        public GUIStyle Style { get; protected set; }

        protected GUIContent Content { get; set; }

        public String Text
        {
            get { return Content.text; }
            set
            {
                // Nothing happens when the text is unchanged, so TextChanged fires only on a real
                // change, and only after the size has been updated.
                if (Content.text != value)
                {
                    Content.text = value;
                    RecalculateBounds();
                    if (TextChanged != null)
                    {
                        TextChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        protected override void OnStyleNameChanged()
        {
            base.OnStyleNameChanged();
            Style = GUIStyleProvider.Current.RequireStyle("button", StyleName);
        }

        protected void RecalculateBounds()
        {
            if (autoSize)
            {
                Size = Style.CalcSize(Content);
            }
        }

        protected override void Paint()
        {
            // A disabled button is drawn without hover or pressed states and tinted by
            // DisabledColor, and GUI.color is restored afterwards so later drawing is not tinted.
            if (!Enabled)
            {
                var oldColor = GUI.color;
                GUI.color = DisabledColor;
                Style.Draw(DisplayRectangle.AsUnityRect, Content, false, false, false, false);
                GUI.color = oldColor;
            }
            else
            {
                Style.Draw(DisplayRectangle.AsUnityRect, Content, IsMouseOver, IsMouseDown, false, false);
            }
        }

        public override string ToString()
        {
            return base.ToString() + " [" + Id + "]";
        }
    }
}

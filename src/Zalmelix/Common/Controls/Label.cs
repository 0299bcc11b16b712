/*
 * Text control that draws its content with a GUIStyle, using its own text colour. The constructors
 * resolve a "label" style by name and end at the main constructor, which copies the style's normal
 * text colour. When AutoSize is on, any change to the text, the size or the flag itself refits the
 * bounds. Word-wrapping styles fit only the height to the current width; other styles fit the
 * whole size to the content.
 */
namespace Zalmelix.Common.Controls
{
    using System;
    using Zalmelix.Core;
    using Zalmelix.Core.Controls;
    using UnityEngine;

    public class Label : Control
    {
        public Label(string styleName, GUIStyle style, string text) : base(styleName)
        {
            // Set through the field, not the property, so no fitting runs before Content is
            // assigned.
            autoSize = false;
            this.Style = style;
            this.Color = style.normal.textColor;
            this.Content = new GUIContent(text);
        }

        [Obsolete("Use styleName approach")]
        public Label(GUIStyle style) : this(string.Empty, style, string.Empty) {}

        public Label() : this(string.Empty) {}
        public Label(string styleName) : this(styleName, string.Empty) {}
        public Label(string styleName, string text) : this(styleName, GUIStyleProvider.Current["label", styleName], text) {}

        protected bool autoSize;
        public bool AutoSize
        {
            get { return autoSize; }
            set
            {
                if (autoSize != value)
                {
                    autoSize = value;
                    RecalculateBounds();
                }
            }
        }

        protected GUIContent Content { get; set; }
        public string Text
        {
            get { return Content.text; }
            set
            {
                // Only a real change counts. Handlers run before the bounds are refitted, so they
                // still see the old size.
                if (Content.text != value)
                {
                    Content.text = value;
                    if (TextChanged != null)
                        TextChanged(this, EventArgs.Empty);
                    RecalculateBounds();
                }
            }
        }

        public Color Color { get; set; }
        public GUIStyle Style { get; protected set; }

        public event EventHandler TextChanged;

        protected void RecalculateBounds()
        {
            if (autoSize)
            {
                if (Style.wordWrap)
                    Height = Style.CalcHeight(Content, Width);
                else
                    Size = Style.CalcSize(Content);
            }
        }

        public override void OnSizeChanged()
        {
            // A new width can change the wrapped height, so resizing refits.
            RecalculateBounds();
            base.OnSizeChanged();
        }

        protected override void Paint()
        {
            // The style may be shared, so its text colour is swapped only for this draw and then
            // put back.
            Color baseColor = Style.normal.textColor;
            Style.normal.textColor = Color;
            Style.Draw(DisplayRectangle.AsUnityRect, Content, false, false, false, false);
            Style.normal.textColor = baseColor;
        }
    }
}

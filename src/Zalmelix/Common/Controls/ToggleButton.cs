using System;
using Zalmelix.Core;
using Zalmelix.Core.Controls;
using UnityEngine;

namespace Zalmelix.Common.Controls
{
    /// <summary>
    /// Represents a button control that basically behaves like a checkbox.
    /// </summary>
    public class ToggleButton : ButtonBase
    {
        /// <summary>
        /// Every public constructor ends here, so bounds starts at the given size with its origin
        /// at zero, and Content is never null before Text is read.
        /// </summary>
        private ToggleButton(string styleName, GUIStyle style, Vector2 size)
            : base(styleName)
        {
            bounds = new ControlRect(Vector2.zero, size);
            Style = style;
            Content = new GUIContent(string.Empty);
        }

        /// <summary>
        /// The size is the normal background's size times sizeScale, or zero when the style or that
        /// background is null; a 64x32 background with scale 0.5 gives 32x16.
        /// </summary>
        private ToggleButton(string styleName, GUIStyle style, float sizeScale)
            : this(styleName, style, (style == null ? Vector2.zero : style.normal.background == null ? Vector2.zero : style.normal.background.Size())*sizeScale) { }


        /// <summary>
        /// Initializes a new instance of the <see cref="ToggleButton"/> class.
        /// </summary>
        public ToggleButton() : this(string.Empty) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToggleButton"/> class.
        /// </summary>
        /// <param name="styleName">Name of the style from the style provider.</param>
        public ToggleButton(string styleName) : this(styleName, GUIStyleProvider.Current["button", styleName], 1.0f) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToggleButton"/> class.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="sizeScale">The size scale.</param>
        public ToggleButton(GUIStyle style, float sizeScale) : this(string.Empty, style, sizeScale) { }

        #region Events

        /// <summary>
        /// Occurs when the text that was set this instance has changed.
        /// </summary>
        public event EventHandler TextChanged;

        /// <summary>
        /// Occurs when the on state changed.
        /// </summary>
        public event EventHandler OnChanged;

        #endregion

        #region Properties

        private bool autoSize;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ToggleButton"/> is on.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if on; otherwise, <c>false</c>.
        /// </value>
        public bool On { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ToggleButton"/> should auto resize
        /// itself whenever text/style is changed.
        /// </summary>
        /// <value><c>true</c> if auto size; otherwise, <c>false</c>.</value>
        public bool AutoSize
        {
            get { return autoSize; }
            set
            {
                // Setting the same value again does nothing, so the bounds are recalculated only
                // when auto size actually changes.
                if (autoSize != value)
                {
                    autoSize = value;
                    RecalculateBounds();
                }
            }
        }

        /// <summary>
        /// Gets the style.
        /// </summary>
        /// <value>The style.</value>
        public GUIStyle Style { get; protected set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        protected GUIContent Content { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get { return Content.text; }
            set
            {
                // An unchanged text raises no TextChanged and keeps the current bounds.
                if (Content.text != value)
                {
                    Content.text = value;

                    // The bounds are updated before TextChanged is raised, so handlers already see
                    // the new size.
                    RecalculateBounds();

                    if (TextChanged != null)
                    {
                        TextChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        #endregion

        #region Methods

        public override void OnMouseClick(Zalmelix.Core.Events.MouseEventArgs e)
        {
            // Only an enabled button flips its state and raises OnChanged, before the base click
            // handling runs; assigning On directly raises no OnChanged.
            if (Enabled)
            {
                On = !On;
                if (OnChanged != null) OnChanged(this, EventArgs.Empty);
            }
            base.OnMouseClick(e);
        }

        protected override void OnStyleNameChanged()
        {
            base.OnStyleNameChanged();

            // The style is looked up again whenever the style name changes, and with auto size on
            // the size follows it.
            Style = GUIStyleProvider.Current.RequireStyle("button", StyleName);
            RecalculateBounds();
        }

        protected void RecalculateBounds()
        {
            // With auto size off the size stays as it was set, so a longer text can overflow the
            // control.
            if (autoSize)
            {
                Size = Style.CalcSize(Content);
            }
        }

        protected override void Paint()
        {
            if (!Enabled)
            {
                // The previous GUI color is saved so the disabled tint affects only this control's
                // draw.
                var prevColor = GUI.color;

                GUI.color = DisabledColor;
                // A disabled button draws neither hover nor pressed state but still shows whether
                // it is on.
                Style.Draw(DisplayRectangle.AsUnityRect, Content, false, false, On, false);
                GUI.color = prevColor;
            }
            else
            {
                Style.Draw(DisplayRectangle.AsUnityRect, Content, IsMouseOver, IsMouseDown, On, false);
            }
        }
        #endregion
        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return base.ToString() + " [" + Id + "]";
        }
    }
}

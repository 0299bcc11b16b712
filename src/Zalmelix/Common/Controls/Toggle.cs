/*
 * A clickable on/off control whose check state and caption are drawn through a GUIStyle. A click
 * while enabled flips Checked, which raises CheckedChanged only on an actual change. Changing Text
 * likewise raises TextChanged and, when AutoSize is on, first resizes the control to the style's
 * measured content size.
 */
using System;
using Zalmelix.Core;
using Zalmelix.Core.Controls;
using Zalmelix.Core.Events;
using UnityEngine;

namespace Zalmelix.Common.Controls
{
    public class Toggle : ButtonBase
    {
        protected bool checkState;
        private bool autoSize;

        public event EventHandler CheckedChanged;

        public bool Checked
        {
            get { return this.checkState; }
            set
            {
                if (this.checkState != value)
                {
                    this.checkState = value;
                    if (this.CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool AutoSize
        {
            get { return this.autoSize; }
            set
            {
                // Turning AutoSize on resizes the control at once; turning it off keeps the
                // current size.
                if (this.autoSize != value)
                {
                    this.autoSize = value;
                    this.RecalculateBounds();
                }
            }
        }

        public GUIStyle Style { get; protected set; }

        public event EventHandler TextChanged;

        protected GUIContent Content { get; set; }

        public string Text
        {
            get { return this.Content.text; }
            set
            {
                // The content changes before the resize so CalcSize measures the new caption, and
                // TextChanged listeners see the new size.
                if (this.Content.text != value)
                {
                    this.Content.text = value;
                    this.RecalculateBounds();
                    if (this.TextChanged != null) TextChanged(this, EventArgs.Empty);
                }
            }
        }

        private Toggle(string styleName, GUIStyle style)
            : base(styleName)
        {
            this.checkState = false;
            this.Style = style;
            this.Content = new GUIContent(string.Empty);
            // The initial size comes from the style's fixed width and height, which AutoSize later
            // overrides.
            this.Size = new Vector2(style.fixedWidth, style.fixedHeight);
        }

        public Toggle()
            : this(string.Empty)
        {
        }

        public Toggle(string styleName)
            : this(styleName, GUIStyleProvider.Current["toggle", styleName])
        {
        }

        public Toggle(GUIStyle style)
            : this(string.Empty, style)
        {
        }

        protected override void OnStyleNameChanged()
        {
            base.OnStyleNameChanged();
            // Replaces Style with the one registered under "toggle" for the new style name.
            this.Style = GUIStyleProvider.Current.RequireStyle("toggle", StyleName);
        }

        protected void RecalculateBounds()
        {
            if (this.autoSize)
            {
                this.Size = this.Style.CalcSize(this.Content);
            }
        }

        public override void OnMouseClick(MouseEventArgs e)
        {
            if (Enabled)
            {
                // The state flips before the base handler runs.
                Checked = !Checked;
                e.Consumed = true;
            }
            base.OnMouseClick(e);
        }

        protected override void Paint()
        {
            if (!this.Enabled)
            {
                // Disabled drawing tints GUI.color with DisabledColor and restores the previous
                // color afterwards, so controls drawn later are not tinted. Hover and press states
                // are not shown.
                var guiColor = GUI.color;
                GUI.color = DisabledColor;
                this.Style.Draw(this.DisplayRectangle.AsUnityRect, this.Content, false, false, this.Checked, false);
                GUI.color = guiColor;
            }
            else
            {
                this.Style.Draw(this.DisplayRectangle.AsUnityRect, this.Content, this.IsMouseOver, this.IsMouseDown, this.Checked, false);
            }
        }

        public override string ToString()
        {
            // Appends the Id, which TabView uses as the tab index.
            return base.ToString() + " [" + this.Id + "]";
        }
    }
}

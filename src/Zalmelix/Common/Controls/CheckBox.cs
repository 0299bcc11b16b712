/*
 * A toggle control laid out as two parts: a box drawn with Style in the Button container, and a
 * label drawn with a TextStyle derived from that style in the Text container beside it. While
 * enabled, mouse clicks and the Space key flip Checked and mark the event consumed. Checked raises
 * CheckedChanged only when its value actually changes. Setting Text resizes the whole control to
 * fit box plus label, and Layout splits the current size between the two parts.
 */
using UnityEngine;
using Zalmelix.Core;
using Zalmelix.Core.Controls;
using Zalmelix.Core.Events;
using System;

namespace Zalmelix.Common.Controls
{
    public class CheckBox : ButtonBase
    {

        /// <summary>
        /// Backing value for Checked; writing it directly skips CheckedChanged.
        /// </summary>
        protected bool checkState;
        
        public CheckBox(string styleName, GUIStyle style)
            : base(styleName)
        {
            // The registration indices come from LayoutPart, and Paint and Layout look the parts
            // up by the same indices, so the two must stay in step.
            AddLayoutContainer(new Container(), LayoutPart.Button);
            AddLayoutContainer(new Container(), LayoutPart.Text);

            checkState = false;
            Style = style;
            TextStyle = GUIHelper.NeedTextStyle(style);
            Content = new GUIContent(String.Empty);
            // The box part takes the style's fixed width, which Layout reapplies each time it
            // runs.
            containers[LayoutPart.Button].Width = style.fixedWidth;
        }

        public CheckBox()
            : this(String.Empty)
        {
        }

        public CheckBox(string styleName)
            : this(styleName, GUIStyleProvider.Current["checkbox", styleName])
        {
        }

        [Obsolete("Use styleName approach")]
        public CheckBox(GUIStyle style)
            : this(String.Empty, style)
        {
        }

        public event EventHandler CheckedChanged;

        public event EventHandler TextChanged;

        public bool Checked
        {
            get { return checkState; }
            set
            {
                if (checkState != value)
                {
                    checkState = value;
                    if (CheckedChanged != null)
                    {
                        CheckedChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        private float ButtonWidth
        {
            get { return containers[LayoutPart.Button].Width; }
        }

        public GUIStyle Style { get; protected set; }

        public GUIStyle TextStyle { get; protected set; }

        protected GUIContent Content { get; set; }

        public String Text
        {
            get { return Content.text; }
            set
            {
                if (Content.text != value)
                {
                    Content.text = value;
                    // The new size is the box width plus the label width plus the label style's
                    // horizontal content offset, with the label's height; e.g. fixedWidth 16, a
                    // label 40 by 18 and an offset of 4 give a control 60 by 18.
                    Vector2 textSize = TextStyle.CalcSize(Content);
                    Size = new Vector2(ButtonWidth + textSize.x + TextStyle.contentOffset.x, textSize.y);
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
            Style = GUIStyleProvider.Current["checkbox", StyleName];
            TextStyle = GUIHelper.NeedTextStyle(Style);
        }

        public override void OnMouseClick(MouseEventArgs e)
        {
            if (Enabled)
            {
                // Going through Checked rather than the field makes the toggle raise
                // CheckedChanged; the base handler still runs afterwards, with the event already
                // consumed.
                Checked = !Checked;
                e.Consumed = true;
            }
            base.OnMouseClick(e);
        }

        public override void OnKeyUp(KeyEventArgs e)
        {
            if (Enabled)
            {
                // Space toggles on key release, not on key press.
                if (e.Key == KeyCode.Space)
                {
                    Checked = !Checked;
                    e.Consumed = true;
                }
            }
            base.OnKeyUp(e);
        }

        protected override void Paint()
        {
            if (Enabled)
            {
                Style.Draw(containers[LayoutPart.Button].DisplayRectangle.AsUnityRect, GUIContent.none, IsMouseOver, IsMouseDown, Checked, false);
                TextStyle.Draw(containers[LayoutPart.Text].DisplayRectangle.AsUnityRect, Content, IsMouseOver, IsMouseDown, Checked, false);
            }
            else
            {
                Color oldColor = GUI.color;
                GUI.color = DisabledColor;
                // Checked still selects the on or off look when disabled, so a disabled box keeps
                // showing its state.
                Style.Draw(containers[LayoutPart.Button].DisplayRectangle.AsUnityRect, GUIContent.none, false, false, Checked, false);
                TextStyle.Draw(containers[LayoutPart.Text].DisplayRectangle.AsUnityRect, Content, false, false, Checked, false);
                GUI.color = oldColor;
            }
        }

        protected override void Layout()
        {
            Debug.Log("Layout");
            Container button = containers[LayoutPart.Button];
            Container text = containers[LayoutPart.Text];

            button.Width = Style.fixedWidth;
            // The label starts where the box ends and takes the remaining width; both parts span
            // the full height.
            text.Left = button.Right;
            text.Width = Width - button.Width;
            text.Height = button.Height = Height;
        }

        private static class LayoutPart
        {
            public const int Button = 0;
            public const int Text = 1;
        }
    }
}

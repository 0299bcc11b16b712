/*
 * A checkable button drawn as a button part with a text part to its right, plus RadioGroup, which
 * tracks one selected button per group. Clicking an enabled button, or releasing Space on it,
 * checks it; nothing here unchecks it through user input. Checking a grouped button calls its
 * group, which unchecks the previously selected button. That uncheck does not call back into the
 * group, so the exchange ends after one step.
 */
using System;
using UnityEngine;
using Zalmelix.Core.Controls;
using Zalmelix.Core.Events;
using Zalmelix.Core;


namespace Zalmelix.Common.Controls
{
    public class RadioButton : ButtonBase
    {
        #region Data structures
        /// <summary>
        /// Indices of the two layout containers, passed to AddLayoutContainer and used to look them
        /// up in containers.
        /// </summary>
        private static class LayoutPart
        {
            public const Int32 Button = 0;
            public const Int32 Text = 1;
        }
        #endregion Data structures

        #region Fields

        protected bool checkState;

        #endregion Fields

        #region Constructor
        public RadioButton()
            : this(string.Empty) { }
        public RadioButton(String styleName)
            : this(styleName, GUIStyleProvider.Current["radioButton", styleName]) { }
        public RadioButton(String styleName, GUIStyle style)
            : base(styleName)
        {
            //piece 0 -  a button part
            //piece 1 - a text part
            AddLayoutContainer(new Container(), LayoutPart.Button);
            AddLayoutContainer(new Container(), LayoutPart.Text);
            checkState = false;
            this.Style = style;
            TextStyle = GUIHelper.NeedTextStyle(Style);
            Content = new GUIContent(string.Empty);
            // The initial size is the style's fixed width and height, so a style without fixed
            // sizes gives 0 by 0.
            Size = new Vector2(style.fixedWidth, style.fixedHeight);

        }
        [Obsolete("Use styleName approach")]
        public RadioButton(GUIStyle style)
            : this(string.Empty, style) { }

        #endregion Constructor

        #region Properties

        #region Own

        public RadioGroup Group { get; set; }
        public bool Checked
        {
            get { return checkState; }
            set
            {
                // CheckedChanged fires before the group is told. Only checking tells the group;
                // unchecking leaves its selection as it is.
                if (checkState != value)
                {
                    checkState = value;
                    if (CheckedChanged != null)
                        CheckedChanged(this, EventArgs.Empty);
                    if (Group != null && value)
                        Group.OnRadioButtonSelect(this);

                }
            }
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
                    // Layout runs before TextChanged, so handlers see the text part already
                    // resized.
                    Layout();
                    if (TextChanged != null)
                        TextChanged(this, EventArgs.Empty);
                }
            }
        }

   

        #endregion Own
        #endregion Properties

        #region Events

        #region Own
        public event EventHandler CheckedChanged;
        public event EventHandler TextChanged;
        #endregion Own
        #endregion Events

        #region Overridden methods

        /// <summary>
        /// Only enabled buttons react. Clicking an already checked button changes nothing, because
        /// the Checked setter ignores equal values.
        /// </summary>
        public override void OnMouseClick(Zalmelix.Core.Events.MouseEventArgs e)
        {
            if (Enabled)
            {
                Checked = true;
                e.Consumed = true;
            }
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Checks on key-up rather than key-down, and only for the Space key.
        /// </summary>
        public override void OnKeyUp(Zalmelix.Core.Events.KeyEventArgs e)
        {
            if (Enabled && e.Key == KeyCode.Space)
            {
                Checked = true;
                e.Consumed = true;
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
                // Disabled drawing tints through GUI.color and restores the previous colour
                // afterwards, so later drawing is not tinted. Hover and press states are not
                // shown.
                Color clr = GUI.color;
                GUI.color = DisabledColor;
                Style.Draw(containers[LayoutPart.Button].DisplayRectangle.AsUnityRect, GUIContent.none, false, false, Checked, false);
                TextStyle.Draw(containers[LayoutPart.Text].DisplayRectangle.AsUnityRect, Content, false, false, Checked, false);
                GUI.color = clr;
            }
        }
        /// <summary>
        /// Places the text part directly right of the button part and sizes it to the measured text
        /// plus the style's horizontal content offset. The button part keeps its own bounds.
        /// </summary>
        protected override void Layout()
        {
            Vector2 sz = TextStyle.CalcSize(Content);
            Container btn = containers[LayoutPart.Button];
            Container content = containers[LayoutPart.Text];
            content.Left = btn.Right;
            content.Width = sz.x + TextStyle.contentOffset.x;
            content.Height = sz.y;
        }



        #endregion Overridden methods
    }

    public class RadioGroup
    {
        #region Constructor

        public RadioGroup() { }

        #endregion Constructor
        #region Events


        #region Own
        public event EventHandler SelectedChanged;
        #endregion Own
        #endregion Events

        #region Methods

        #region Own
        /// <summary>
        /// Adding a button that is already checked makes it the selection and unchecks the
        /// previously selected one.
        /// </summary>
        public void Add(RadioButton radio)
        {
            radio.Group = this;
            if (radio.Checked)
                OnRadioButtonSelect(radio);
        }

        /// <summary>
        /// Unchecking the old selection sets Checked to false, which does not call back here.
        /// SelectedChanged is raised with the new button as sender.
        /// </summary>
        public void OnRadioButtonSelect(RadioButton radio)
        {
            if (!radio.Equals(Selected))
            {
                if (Selected != null)
                    Selected.Checked = false;
                Selected = radio;
                if (SelectedChanged != null)
                    SelectedChanged(radio, EventArgs.Empty);
            }
        }
        #endregion Own
        #endregion Methods

        #region Properties

        #region Own
        /// <summary>
        /// Set only through OnRadioButtonSelect. Unchecking the selected button directly leaves it
        /// recorded here.
        /// </summary>
        public RadioButton Selected { get; protected set; }
        #endregion Own
        #endregion Properties
    }
}

/*
 * A drop-down selector made of a drawn input area that shows the selected item, a child Button on
 * the right, and a ListBox that holds the items. The list is added to the GUI root rather than to
 * this control, so it can be drawn below the combo box. It is re-anchored at the combo's screen
 * bottom-left whenever the combo moves, resizes or is clicked. Clicking the combo or its button
 * toggles the list, clicking an item hides it, and a mouse press elsewhere hides it too. Selection
 * lives in the list, and its change event is re-raised from here.
 */
using System;
using Zalmelix.Core;
using Zalmelix.Core.Controls;
using Zalmelix.Core.Events;
using UnityEngine;

namespace Zalmelix.Common.Controls
{
    public class ComboBox : ButtonBase
    {
        private bool autoSize;

        public ComboBox(string styleName, GUIStyle style, GUIStyle buttonStyle)
            : base(styleName)
        {
            AddLayoutContainer(new Container(), LayoutPart.Input);
            AddLayoutContainer(new Container(), LayoutPart.Button);

            Style = style;
            // The list sizes itself to its items and stays hidden until the combo is clicked.
            DropDownList = new ListBox(styleName, ScrollableArea.ScrollVisible.Auto);
            DropDownList.AutoSize = true;
            DropDownList.Visible = false;
            GUIManager.Instance.Root.AddChild(DropDownList);
            // The global MouseDown subscription lets the combo hide the list when a press lands
            // outside it.
            GUIManager.Instance.MouseDown += Instance_MouseDown;
            DropDownList.ItemClick += DropDownList_ItemClick;
            DropDownList.SelectedIndexChanged += DropDownList_SelectedIndexChanged;
            
            Button = new Button(buttonStyle);
            Button.MouseClick += Button_MouseClick;
            AddChild(Button, LayoutPart.Button);
            // Four units taller than the button, leaving a margin around it.
            Height = Button.Height + 4f;
        }

        public ComboBox()
            : this(String.Empty)
        {
        }
        public ComboBox(string styleName)
            : this(styleName, GUIStyleProvider.Current["comboBox", styleName], GUIStyleProvider.Current["comboBox_button", styleName])
        {
        }
        [Obsolete("Use styleName approach")]
        public ComboBox(GUIStyle style, GUIStyle buttonStyle)
            : this(String.Empty, style, buttonStyle)
        {
        }

        public event EventHandler SelectedIndexChanged;

        private float ButtonWidth
        {
            get { return Button.Width; }
        }

        public bool AutoSize
        {
            get { return autoSize; }
            set
            {
                if (autoSize != value)
                {
                    autoSize = value;
                    // Turning AutoSize off keeps the current width.
                    if (autoSize)
                    {
                        RecalculateBounds();
                    }
                }
            }
        }

        protected Button Button { get; set; }

        public GUIStyle Style { get; protected set; }


        protected ListBox DropDownList { get; set; }

        public ListBox.ListBoxTextItem AddItem(object item)
        {
            var result = DropDownList.AddItem(item);
            if (AutoSize)
            {
                RecalculateBounds();
            }
            // The list is widened to at least the combo's width so it never opens narrower than
            // the control; it is never narrowed here.
            if (DropDownList.Width < Width)
            {
                DropDownList.Width = Width;
            }
            return result;
        }

        public ListBox.ListBoxControlItem AddItem(ControlBase item)
        {
            var result = DropDownList.AddItem(item);
            if (AutoSize)
            {
                RecalculateBounds();
            }
            if (DropDownList.Width < Width)
            {
                DropDownList.Width = Width;
            }
            return result;
        }

        public int SelectedIndex
        {
            get
            {
                return DropDownList.SelectedIndex;
            }
            set
            {
                DropDownList.SelectedIndex = value;
            }
        }

        public ListBox.ListBoxItem SelectedItem
        {
            get
            {
                return DropDownList.SelectedItem;
            }
            set
            {
                DropDownList.SelectedItem = value;
            }
        }

        private void DropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                // Re-raised with the combo as sender but with the list's event arguments.
                SelectedIndexChanged(this, e);
            }
        }
        
        private void DropDownList_ItemClick(object sender, EventArgs e)
        {
            DropDownList.Visible = false;
        }

        private void Instance_MouseDown(object sender, MouseEventArgs e)
        {
            if (DropDownList.Visible)
            {
                ControlBase control = sender as ControlBase;
                // Presses on the list or on the combo itself, including its child button, leave
                // the list open, so their own click handling decides whether the list toggles.
                if (!control.IsGrandChildOf(DropDownList) && !control.IsGrandChildOf(this))
                {
                    DropDownList.Visible = false;
                }
            }
        }
        
        protected override void OnLocationChanged()
        {
            DropDownList.ScreenLeftTop = ScreenLeftBottom;
            base.OnLocationChanged();
        }

        public override void OnSizeChanged()
        {
            DropDownList.ScreenLeftTop = ScreenLeftBottom;
            if (AutoSize)
            {
                RecalculateBounds();
            }
            base.OnSizeChanged();
        }

        private void Button_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks on the child button are routed through the combo's own click handling, so
            // both toggle the list the same way.
            OnMouseClick(e);
        }

        public override void OnMouseClick(MouseEventArgs e)
        {
            // On every click the list is re-anchored and brought to the front, so it opens below
            // the combo and above other controls even if the combo moved while the list was
            // hidden.
            DropDownList.Visible = !DropDownList.Visible;
            DropDownList.ScreenLeftTop = ScreenLeftBottom;
            DropDownList.BringToFront();
            base.OnMouseClick(e);
        }
        protected override void Layout()
        {
            Container input = containers[LayoutPart.Input];
            Container button = containers[LayoutPart.Button];
            // The input area fills the width to the left of the button, and the button part is
            // right-aligned.
            input.Width = Width - ButtonWidth;
            button.Width = Button.Width;
            button.Right = Width;
        }
        
        private void RecalculateBounds()
        {
            // The width fits the list's width plus the button and the list's padding on both
            // sides; e.g. a button 20 wide, a list 100 wide and padding 2 give 124. Layout is then
            // called directly so the parts match the new width.
            Width = ButtonWidth + DropDownList.Width + 2 * ListBox.PaintToPadding;
            Layout();
        }

        protected override void Paint()
        {
            Style.Draw(containers[LayoutPart.Input].DisplayRectangle.AsUnityRect, GUIContent.none, IsMouseOver, IsMouseDown, false, false);
            // The selected item paints itself into the input area; with no selection, only the
            // background is drawn.
            if (DropDownList.SelectedItem != null)
            {
                DropDownList.SelectedItem.PaintTo(containers[LayoutPart.Input].DisplayRectangle);
            }
        }
        
        
        private static class LayoutPart
        {
            public const int Input = 0;
            public const int Button = 1;
        }
    }
}

/*
 * A selectable list of items stacked vertically inside a ScrollableArea. Each item is either text
 * taken from an object's ToString or a hosted control. Layout numbers the items, sizes every item
 * to the largest preferred size, stacks them from the top, and caps the list height at
 * MaxVisibleItemCount rows. Item styles alternate by index between the even and odd styles from
 * GUIStyleProvider. A clicked item reports to its owner, which selects it and raises ItemClick.
 * Selection is kept as an index, with -1 meaning none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalmelix.Core.Controls;
using Zalmelix.Core.Events;
using UnityEngine;
using Zalmelix.Core;

namespace Zalmelix.Common.Controls
{
    public class ListBox : ScrollableArea, IEnumerable<ListBox.ListBoxItem>
    {
        #region Subtypes
        /// <summary>
        /// Horizontal inset, in pixels, on each side of a hosted control when
        /// ListBoxControlItem.PaintTo draws it.
        /// </summary>
        public static Int32 PaintToPadding = 4;
        /// <summary>
        /// Base of every row. It sets CaptureChildEvents and routes its own clicks to the owning
        /// list.
        /// </summary>
        public abstract class ListBoxItem : ButtonBase
        {

            public abstract UnityEngine.Vector2 PreferedSize { get; }
            public abstract void PaintTo(ControlRect rect);
            public ListBoxItem(ListBox owner)
                : base(string.Empty)
            {
                this.Owner = owner;
                this.CaptureChildEvents = true;
            }

            public Int32 Index { get; set; }
            /// <summary>
            /// Index is assigned by Layout, so rows 0, 2 and 4 use EvenItemStyle and rows 1 and 3
            /// use OddItemStyle.
            /// </summary>
            public GUIStyle IndexStyle { get { return (Index % 2) == 0 ? Owner.EvenItemStyle : Owner.OddItemStyle; } }
            public ListBox Owner { get; protected set; }
            /// <summary>
            /// The owner selects this row before the base click handling runs, and the event is
            /// marked consumed.
            /// </summary>
            public override void OnMouseClick(Zalmelix.Core.Events.MouseEventArgs e)
            {
                Owner.OnItemMouseClick(this);
                e.Consumed = true;
                base.OnMouseClick(e);
            }
        }
        public sealed class ListBoxTextItem : ListBoxItem
        {
            private object internalObject;
            public ListBoxTextItem(ListBox owner, object internalObj)
                : base(owner)
            {
                this.internalObject = internalObj;
            }
            public string Text
            {
                // A null object reads as an empty string. Setting Text replaces the stored object
                // with the string.
                get { return internalObject == null ? string.Empty : internalObject.ToString(); }
                set { internalObject = value; }
            }
            public object InternalObject
            {
                get { return internalObject; }
                set { internalObject = value; }
            }
            public override UnityEngine.Vector2 PreferedSize
            {
                // Height is the style's wrapped text height at the row's current width. AddItem
                // sets the width to 100 first, so the first Layout measures at 100 pixels.
                get { return new Vector2(Width, IndexStyle.CalcHeight(new GUIContent(Text), Width)); }
            }

            protected override void Paint()
            {
                GUIStyle style = IndexStyle;

                // A selected row paints the index style's background texture stretched over the
                // row, then draws the selected style and the text on top, ignoring hover and press
                // states.
                if (Owner.SelectedItem == this)
                {
                    GUI.DrawTexture(DisplayRectangle.AsUnityRect, style.normal.background, ScaleMode.StretchToFill, false);
                    Owner.SelectedItemStyle.Draw(DisplayRectangle.AsUnityRect, new GUIContent(Text), false, false, false, false);
                }
                else
                {
                    style.Draw(DisplayRectangle.AsUnityRect, new GUIContent(Text), IsMouseOver, IsMouseDown, false, false);
                }
                base.Paint();
            }
            public override void PaintTo(ControlRect rect)
            {

                GUIStyle style = GUIHelper.NeedTextStyle(IndexStyle);

                GUI.BeginGroup(rect.AsUnityRect);
                // Centres the text vertically in the target using this row's own Height. For
                // example, a 30-high rect and a 20-high row give a top offset of 5.
                style.Draw(new Rect(0, (rect.Size.y - Height) / 2, rect.Size.x, rect.Size.y), new GUIContent(Text), false, false, false, false);
                GUI.EndGroup();
            }
        }

        public sealed class ListBoxControlItem : ListBoxItem
        {
            private ControlBase internalControl;
            public ListBoxControlItem(ListBox owner, ControlBase internalControl)
                : base(owner)
            {
                // Clearing the field first makes the setter see a change, so the initial control
                // gets parented to this row.
                this.internalControl = null;
                InternalControl = internalControl;
            }
            public ControlBase InternalControl
            {
                get { return internalControl; }
                set
                {
                    // Swapping controls detaches the old one by clearing its Parent and attaches
                    // the new one with this row as Parent.
                    if (internalControl != value)
                    {
                        if (internalControl != null)
                            internalControl.Parent = null;
                        internalControl = value;
                        if (internalControl != null)
                            internalControl.Parent = this;
                    }
                }
            }
            protected override void Paint()
            {
                GUIStyle style = IndexStyle;

                if (Owner.SelectedItem == this)
                {
                    GUI.DrawTexture(DisplayRectangle.AsUnityRect, style.normal.background, ScaleMode.StretchToFill, false);
                    GUI.DrawTexture(DisplayRectangle.AsUnityRect, Owner.SelectedItemStyle.normal.background, ScaleMode.StretchToFill, false);
                }
                else
                {
                    style.Draw(DisplayRectangle.AsUnityRect, GUIContent.none, IsMouseOver, IsMouseDown, false, false);
                }
                // After the row background is drawn, the hosted control is drawn into this row's
                // own rectangle.
                PaintTo(DisplayRectangle);
            }
            public override void PaintTo(ControlRect rect)
            {
                if (internalControl != null)
                {
                    GUI.BeginGroup(rect.AsUnityRect);
                    // Inner group: inset by PaintToPadding on left and right and centred on the
                    // control's height. With padding 4 and Width 100, the control gets an area 92
                    // wide starting at x 4.
                    GUI.BeginGroup(new Rect(PaintToPadding, (rect.Size.y - internalControl.Height) / 2, Width - 2 * PaintToPadding, internalControl.Height));
                    internalControl.Draw();
                    GUI.EndGroup();
                    GUI.EndGroup();
                }
            }

            public override Vector2 PreferedSize
            {
                // Without a control the preferred size is zero, and Layout's 5 by 5 floor then
                // decides the row size.
                get { return internalControl == null ? Vector2.zero : internalControl.Size; }
            }
        }


        #endregion
        private Boolean autoSize;
        private Int32 maxVisibleItemCount = 3;
        /// <summary>
        /// -1 means no selection. The setter stores any value; only the SelectedIndex getter brings
        /// out-of-range values back to -1.
        /// </summary>
        protected Int32 selectedIndex;
        public event EventHandler SelectedIndexChanged;
        public event EventHandler ItemClick;
        protected List<ListBoxItem> Items { get; set; }


        public ListBox(String styleName, ListBox.ScrollVisible verticalBarVisible)
            : base(styleName, verticalBarVisible)
        {
            Items = new List<ListBoxItem>();
            SelectedItemStyle = GUIStyleProvider.Current["listBox_item_selected", styleName];
            EvenItemStyle = GUIStyleProvider.Current["listBox_item_even", styleName];
            OddItemStyle = GUIStyleProvider.Current["listBox_item_odd", styleName];
            selectedIndex = -1;
        }
        public ListBox(String styleName)
            : this(styleName, ScrollVisible.Auto)
        {
           
        }
        public ListBox()
            : this(string.Empty)
        {

        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        { return GetEnumerator(); }

        #region ListBox Properties

        public Boolean AutoSize
        {
            get { return autoSize; }
            set
            {
                if (autoSize != value)
                {
                    autoSize = value;
                    Layout();
                }
            }
        }
        public Int32 SelectedIndex
        {
            get
            {
                // An out-of-range index is reset to -1 silently, without raising
                // SelectedIndexChanged.
                if (selectedIndex < -1 || selectedIndex >= Items.Count)
                    selectedIndex = -1;
                return selectedIndex;
            }
            set
            {
                if (value != selectedIndex)
                {
                    selectedIndex = value;
                    if (SelectedIndexChanged != null)
                        SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
        }
        public ListBoxItem SelectedItem
        {
            // Reads the field after the SelectedIndex getter has normalised it, so an invalid
            // index yields null instead of indexing out of range.
            get { return SelectedIndex == -1 ? null : Items[selectedIndex]; }
            set
            { SelectedIndex = Items.IndexOf(value); }
        }
        public GUIStyle EvenItemStyle { get; set; }
        public GUIStyle OddItemStyle { get; set; }
        public GUIStyle SelectedItemStyle { get; set; }
        public Int32 MaxVisibleItemCount
        {
            get { return maxVisibleItemCount; }
            set
            {
                if (maxVisibleItemCount != value)
                {
                    maxVisibleItemCount = value;
                    Layout();
                }
            }
        }
        #endregion
        protected void AddItem(ListBoxItem item)
        {
            item.Parent = this;
            // A starting width of 100 gives text rows a width to measure their wrapped height
            // against before any resize.
            item.Width = 100f;
            Items.Add(item);
            Layout();
        }
        public virtual void Layout()
        {
            // Starts at 5 by 5, so rows are never smaller than that even when every item prefers
            // less.
            Vector2 maxItemSize = new Vector2(5, 5);
            for (Int32 i = 0; i < Items.Count; i++)
            {
                ListBoxItem item = Items[i];
                item.Index = i;
                Vector2 itemSz = item.PreferedSize;
                maxItemSize.x = Mathf.Max(maxItemSize.x, itemSz.x);
                maxItemSize.y = Mathf.Max(maxItemSize.y, itemSz.y);
            }
            Vector2 itemSpace = new Vector2(0, 0);

            Vector2 location = Vector2.zero;
            // Rows are stacked with no gap, since itemSpace is zero; each row starts at the
            // previous row's bottom.
            for (Int32 i = 0; i < Items.Count; i++)
            {
                Items[i].LeftTop = location;
                Items[i].Size = maxItemSize;
                location = Items[i].LeftBottom + itemSpace;

            }
            // Height shows at most MaxVisibleItemCount rows. For example, four rows of 20 with a
            // limit of 3 give min(80, 60) = 60.
            Height = Mathf.Min(location.y, maxItemSize.y * maxVisibleItemCount);
            // Only with AutoSize on does the list adopt the widest row's width.
            if (AutoSize)
                Width = maxItemSize.x;
        }

        public ListBoxTextItem AddItem(object item)
        {
            ListBoxTextItem itemControl = new ListBoxTextItem(this, item);
            AddItem(itemControl);
            // The protected AddItem has already run Layout; with AutoSize on, Layout runs once
            // more.
            if (AutoSize)
                Layout();
            return itemControl;
        }
        public ListBoxControlItem AddItem(ControlBase item)
        {
            ListBoxControlItem itemControl = new ListBoxControlItem(this, item);
            AddItem(itemControl);
            if (AutoSize)
                Layout();
            return itemControl;
        }
        protected virtual void OnItemMouseClick(ListBoxItem item)
        {
            SelectedItem = item;
            if (ItemClick != null)
                ItemClick(this, EventArgs.Empty);
        }
        public override void OnSizeChanged()
        {
            // Rows follow the list's width, which changes how text rows wrap and so their
            // preferred heights on the next Layout.
            foreach (ListBoxItem item in Items)
                item.Width = Width;
            base.OnSizeChanged();
        }
        protected override void Paint()
        {
            // Clears the area background on every paint, so ScrollableArea's background style is
            // never drawn for a list.
            BackgroundStyle = null;
            base.Paint();
        }
        #region IEnumerable<ListBoxItem> Members

        public Int32 Count { get { return Items.Count; } }
        public ListBoxItem this[Int32 index] { get { return Items[index]; } }
        public IEnumerator<ListBoxItem> GetEnumerator()
        { return Items.GetEnumerator(); }

        #endregion
    }
}

/*
 * A window that shows one page at a time, chosen by a row of toggle titles along the top. AddTab
 * lays the titles out left to right, grows the top area to the tallest title and records each
 * title with its page. Clicking a title sets ActiveTabIndex, which detaches the previous page and
 * attaches the chosen one. The first tab added becomes active at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalmelix.Core;
using Zalmelix.Core.Controls;
using UnityEngine;

namespace Zalmelix.Common.Controls
{
    public class TabView : Window
    {
        private struct Tab
        {
            public Toggle title;
            public Container container;

            public Tab(Toggle title, Container container)
            {
                this.title = title;
                this.container = container;
            }
        }

        private Container container;
        private ImageControl separator;
        /// <summary>
        /// -1 means no tab is active yet.
        /// </summary>
        private int activeTabIndex = -1;
        private List<Tab> tabs = new List<Tab>();

        public TabView()
            : base(string.Empty)
        {
            container = new Container();
            container.BackgroundStyle = GUIStyleProvider.Current["tabView_container"];
            AddChild(container, LayoutPart.Center);
            separator = new ImageControl(GUIStyleProvider.Current["tabView_tab_separator"].normal.background);
            separator.ScaleMode = ScaleMode.StretchToFill;
            separator.ZOrder = 99;
            this.containers[LayoutPart.Top].AddChild(separator);
        }

        public int ActiveTabIndex
        {
            get { return activeTabIndex; }
            set
            {
                // Switching unchecks the old title, drops it to ZOrder 0 and detaches its page.
                // The new title's ZOrder of 100 lifts it above the separator at 99. The value must
                // index an existing tab.
                if (activeTabIndex != value)
                {
                    if (activeTabIndex >= 0)
                    {
                        tabs[activeTabIndex].title.ZOrder = 0;
                        tabs[activeTabIndex].title.Checked = false;
                        tabs[activeTabIndex].container.Parent = null;
                    }
                    activeTabIndex = value;
                    AddChild(tabs[activeTabIndex].container);
                    tabs[activeTabIndex].title.ZOrder = 100;
                }
                // Runs even when the index is unchanged, so a title whose Checked was flipped off
                // by its own click is turned back on.
                tabs[activeTabIndex].title.Checked = true;
            }
        }

        public void AddTab(string title, Container container)
        {
            var titleToggle = new Toggle(GUIStyleProvider.Current["tabView_tab"]);
            // The Id holds the tab's index, which the click handler reads back as ActiveTabIndex.
            titleToggle.Id = tabs.Count;
            titleToggle.MouseClick += titleToggle_MouseClick;
            titleToggle.AutoSize = true;
            titleToggle.Text = title;
            if (this.TopHeight < titleToggle.Height)
            {
                this.TopHeight = titleToggle.Height;
                separator.Bottom = TopHeight;
            }
            // Titles sit 5 units apart: if the last title ends at 60, the next one starts at 65.
            float left = tabs.Count == 0 ? 0f : tabs.Last().title.Right + 5;
            titleToggle.LeftBottom = new Vector2(left, TopHeight);
            AddChild(titleToggle, LayoutPart.Top);
            tabs.Add(new Tab(titleToggle, container));
            Width = titleToggle.Right;
            if (tabs.Count == 1)
            {
                ActiveTabIndex = 0;
            }
        }

        private void titleToggle_MouseClick(object sender, EventArgs e)
        {
            var toggle = sender as Toggle;
            ActiveTabIndex = (int)toggle.Id;
        }

        protected override void Layout()
        {
            base.Layout();
            separator.Width = Width;
            container.Size = CenterSize;
        }
    }
}

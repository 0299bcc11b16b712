using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zalmelix.Core.Controls
{
    /// <summary>
    /// A control built from indexed layout containers that Layout arranges inside its bounds. The
    /// containers are only parts of the control: a press on a bare container is a press on the
    /// control, and they are drawn in the same GUI group as the control.
    /// </summary>
    public abstract class LayoutControl : ControlBase
    {
        protected Dictionary<int, Container> containers = new Dictionary<int, Container>();

        /// <summary>
        /// The container that takes the children added without an index (AddChild or Parent);
        /// without such a container they become children of the control itself.
        /// </summary>
        protected int clientPart = 0;

        /// <summary>
        /// The bounds of the control and of its containers and their contents before the last Layout.
        /// </summary>
        private List<ControlRect> laidOutState;

        protected LayoutControl(string styleName)
            : base(styleName)
        { }

        protected void AddLayoutContainer(Container container, int index)
        {
            containers[index] = container;
            base.AddChild(container);
            container.Size = Size;
        }

        protected void AddChild(ControlBase child, int containerIndex)
        {
            containers[containerIndex].AddChild(child);
        }

        public override void AddChild(ControlBase child)
        {
            Container client;
            if (containers.TryGetValue(clientPart, out client))
                client.AddChild(child);
            else
                base.AddChild(child);
        }

        /// <summary>
        /// Arranges the containers. It runs on a resize, after every container has been stretched to
        /// the whole control, and on Invalidate; then before each draw while the bounds of the
        /// control, of its containers or of their children differ from those before the last run,
        /// so a layout that reads a size it sets itself settles in a few frames.
        /// </summary>
        protected virtual void Layout()
        {
        }

        /// <summary>
        /// The rectangle from the client container's zero point over all its visible children.
        /// </summary>
        protected ControlRect GetMaxBounds()
        {
            return containers[clientPart].GetChildrenBounds(true).Union(ControlRect.Zero);
        }

        public override void OnSizeChanged()
        {
            foreach (Container container in containers.Values)
                container.Size = Size;
            Layout();
            base.OnSizeChanged();
        }

        protected override void OnUpdate()
        {
            List<ControlRect> state = LayoutState();
            if (laidOutState == null || !state.SequenceEqual(laidOutState))
            {
                laidOutState = state;
                Layout();
            }
            base.OnUpdate();
        }

        private List<ControlRect> LayoutState()
        {
            List<ControlRect> state = new List<ControlRect>();
            state.Add(bounds);
            foreach (Container container in containers.Values)
            {
                state.Add(new ControlRect(container.LeftTop, container.Size));
                state.Add(container.GetChildrenBounds(false));
            }
            return state;
        }

        public override void Invalidate()
        {
            Layout();
            base.Invalidate();
        }

        public override ControlBase GetControlAtPos(Vector2 point)
        {
            ControlBase control = base.GetControlAtPos(point);
            Container container = control as Container;
            if (container != null && containers.ContainsValue(container))
                return this;
            return control;
        }
    }
}

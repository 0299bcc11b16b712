using System;
using System.Collections.Generic;
using System.Linq;
using Zalmelix.Core.Events;
using UnityEngine;

namespace Zalmelix.Core.Controls
{
    /// <summary>
    /// Root of the control tree. A control keeps its rectangle in its parent's client coordinates,
    /// draws itself and then its visible children in ZOrder, and receives the input that
    /// GUIManager routes to the control under the pointer.
    /// </summary>
    public abstract class ControlBase
    {
        /// <summary>
        /// Left top and size in the parent's client coordinates.
        /// </summary>
        protected ControlRect bounds;

        private Vector2 origin;
        private ControlBase parent;
        private List<ControlBase> children = new List<ControlBase>();
        private bool visible = true;
        private string styleName;

        public ControlBase(string styleName)
        {
            this.styleName = styleName;
            Enabled = true;
        }

        #region Events

        public event MouseEventHandler MouseClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseExit;
        public event TouchEventHandler Tap;
        public event EventHandler VisibledChanged;

        #endregion

        #region Properties

        public object Id { get; set; }

        public string StyleName
        {
            get { return styleName; }
            set
            {
                if (styleName != value)
                {
                    styleName = value;
                    OnStyleNameChanged();
                }
            }
        }

        public bool Enabled { get; set; }

        /// <summary>
        /// Children are drawn in ascending ZOrder and hit-tested in descending ZOrder; equal values
        /// keep the order in which the children were added.
        /// </summary>
        public int ZOrder { get; set; }

        /// <summary>
        /// When set, input that lands on a child goes to this control instead.
        /// </summary>
        public bool CaptureChildEvents { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    if (VisibledChanged != null)
                        VisibledChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The client point shown at the control's left top; children move by minus Origin.
        /// </summary>
        public Vector2 Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        /// <summary>
        /// Setting the parent moves the control into the parent's children; null detaches it.
        /// </summary>
        public ControlBase Parent
        {
            get { return parent; }
            set
            {
                if (parent != value)
                {
                    if (value != null)
                        value.AddChild(this);
                    else
                        Detach();
                }
            }
        }

        public IEnumerable<ControlBase> Children
        {
            get { return children.OrderBy(child => child.ZOrder); }
        }

        /// <summary>
        /// The rectangle the control is drawn in, in the coordinates of the GUI group it is drawn
        /// in. A Control draws its children inside a group at this rectangle (Control.OnDraw); other
        /// controls draw them in their own group, offset by their own position.
        /// </summary>
        public ControlRect DisplayRectangle
        {
            get { return bounds.Translated(DisplayOffset); }
        }

        /// <summary>
        /// Same rectangle as DisplayRectangle; setting it places and sizes the control.
        /// </summary>
        public ControlRect Bounds
        {
            get { return DisplayRectangle; }
            set
            {
                LeftTop = value.LeftTop - DisplayOffset;
                Size = value.Size;
            }
        }

        public ControlRect ScreenRectangle
        {
            get { return new ControlRect(ScreenLeftTop, bounds.Size); }
        }

        private Vector2 DisplayOffset
        {
            get
            {
                if (parent == null)
                    return Vector2.zero;

                Vector2 groupLeftTop = parent is Control ? Vector2.zero : parent.DisplayRectangle.LeftTop;
                return groupLeftTop - parent.origin;
            }
        }

        /// <summary>
        /// Screen position of the parent's client point zero.
        /// </summary>
        private Vector2 ParentClientScreenPosition
        {
            get { return parent == null ? Vector2.zero : parent.ScreenLeftTop - parent.origin; }
        }

        public Vector2 Size
        {
            get { return bounds.Size; }
            set
            {
                if (bounds.Size.x != value.x || bounds.Size.y != value.y)
                {
                    bounds.Size = value;
                    OnSizeChanged();
                }
            }
        }

        public float Width
        {
            get { return bounds.Width; }
            set { Size = new Vector2(value, bounds.Height); }
        }

        public float Height
        {
            get { return bounds.Height; }
            set { Size = new Vector2(bounds.Width, value); }
        }

        public float Left
        {
            get { return bounds.Left; }
            set { LeftTop = new Vector2(value, bounds.Top); }
        }

        public float Top
        {
            get { return bounds.Top; }
            set { LeftTop = new Vector2(bounds.Left, value); }
        }

        public float Right
        {
            get { return bounds.Right; }
            set { Left = value - bounds.Width; }
        }

        public float Bottom
        {
            get { return bounds.Bottom; }
            set { Top = value - bounds.Height; }
        }

        #endregion

        #region Location

        public Vector2 LeftTop
        {
            get { return bounds.LeftTop; }
            set
            {
                if (bounds.LeftTop.x != value.x || bounds.LeftTop.y != value.y)
                {
                    bounds.LeftTop = value;
                    OnLocationChanged();
                }
            }
        }

        public Vector2 LeftCenter
        {
            get { return GetPoint(ControlLocationType.LeftCenter); }
            set { SetPoint(value, ControlLocationType.LeftCenter); }
        }

        public Vector2 LeftBottom
        {
            get { return GetPoint(ControlLocationType.LeftBottom); }
            set { SetPoint(value, ControlLocationType.LeftBottom); }
        }

        public Vector2 CenterTop
        {
            get { return GetPoint(ControlLocationType.CenterTop); }
            set { SetPoint(value, ControlLocationType.CenterTop); }
        }

        public Vector2 Center
        {
            get { return GetPoint(ControlLocationType.Center); }
            set { SetPoint(value, ControlLocationType.Center); }
        }

        public Vector2 CenterBottom
        {
            get { return GetPoint(ControlLocationType.CenterBottom); }
            set { SetPoint(value, ControlLocationType.CenterBottom); }
        }

        public Vector2 RightTop
        {
            get { return GetPoint(ControlLocationType.RightTop); }
            set { SetPoint(value, ControlLocationType.RightTop); }
        }

        public Vector2 RightCenter
        {
            get { return GetPoint(ControlLocationType.RightCenter); }
            set { SetPoint(value, ControlLocationType.RightCenter); }
        }

        public Vector2 RightBottom
        {
            get { return GetPoint(ControlLocationType.RightBottom); }
            set { SetPoint(value, ControlLocationType.RightBottom); }
        }

        public Vector2 ScreenLeftTop
        {
            get { return ParentClientScreenPosition + bounds.LeftTop; }
            set { LeftTop = value - ParentClientScreenPosition; }
        }

        public Vector2 ScreenLeftCenter
        {
            get { return GetPoint(ControlLocationType.ScreenLeftCenter); }
            set { SetPoint(value, ControlLocationType.ScreenLeftCenter); }
        }

        public Vector2 ScreenLeftBottom
        {
            get { return GetPoint(ControlLocationType.ScreenLeftBottom); }
            set { SetPoint(value, ControlLocationType.ScreenLeftBottom); }
        }

        public Vector2 ScreenCenterTop
        {
            get { return GetPoint(ControlLocationType.ScreenCenterTop); }
            set { SetPoint(value, ControlLocationType.ScreenCenterTop); }
        }

        public Vector2 ScreenCenter
        {
            get { return GetPoint(ControlLocationType.ScreenCenter); }
            set { SetPoint(value, ControlLocationType.ScreenCenter); }
        }

        public Vector2 ScreenCenterBottom
        {
            get { return GetPoint(ControlLocationType.ScreenCenterBottom); }
            set { SetPoint(value, ControlLocationType.ScreenCenterBottom); }
        }

        public Vector2 ScreenRightTop
        {
            get { return GetPoint(ControlLocationType.ScreenRightTop); }
            set { SetPoint(value, ControlLocationType.ScreenRightTop); }
        }

        public Vector2 ScreenRightCenter
        {
            get { return GetPoint(ControlLocationType.ScreenRightCenter); }
            set { SetPoint(value, ControlLocationType.ScreenRightCenter); }
        }

        public Vector2 ScreenRightBottom
        {
            get { return GetPoint(ControlLocationType.ScreenRightBottom); }
            set { SetPoint(value, ControlLocationType.ScreenRightBottom); }
        }

        /// <summary>
        /// The named point: the left top (local or screen) plus the point's offset inside the size.
        /// </summary>
        private Vector2 GetPoint(ControlLocationType locationType)
        {
            Vector2 leftTop = ControlMetrics.IsLocalLocationType(locationType) ? LeftTop : ScreenLeftTop;
            return leftTop + ControlMetrics.GetControlSizePoint(this, locationType);
        }

        /// <summary>
        /// Moves the control so that the named point lands on the given one; the size is kept.
        /// </summary>
        private void SetPoint(Vector2 point, ControlLocationType locationType)
        {
            Vector2 leftTop = point - ControlMetrics.GetControlSizePoint(this, locationType);
            if (ControlMetrics.IsLocalLocationType(locationType))
                LeftTop = leftTop;
            else
                ScreenLeftTop = leftTop;
        }

        public Vector2 ScreenToClient(Vector2 screenPoint)
        {
            return screenPoint - ScreenLeftTop + origin;
        }

        #endregion

        #region Tree

        public virtual void AddChild(ControlBase child)
        {
            child.Detach();
            children.Add(child);
            child.parent = this;
        }

        private void Detach()
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent = null;
            }
        }

        /// <summary>
        /// Draws the control after its siblings; its ZOrder is raised to theirs if it was lower.
        /// </summary>
        public void BringToFront()
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent.children.Add(this);
                foreach (ControlBase sibling in parent.children)
                    ZOrder = Mathf.Max(ZOrder, sibling.ZOrder);
            }
        }

        /// <summary>
        /// True for the ancestor itself and for every control below it.
        /// </summary>
        public bool IsGrandChildOf(ControlBase ancestor)
        {
            for (ControlBase control = this; control != null; control = control.parent)
            {
                if (control == ancestor)
                    return true;
            }
            return false;
        }

        public bool CompareById(object id)
        {
            return object.Equals(Id, id);
        }

        /// <summary>
        /// Searches depth levels below this control (1: the children only), a control's children
        /// before their descendants; the first control with the Id is returned as T, or null if it
        /// is not a T.
        /// </summary>
        public T FindChildById<T>(object id, int depth)
            where T : ControlBase
        {
            return FindChildById(id, depth) as T;
        }

        private ControlBase FindChildById(object id, int depth)
        {
            if (depth <= 0)
                return null;

            foreach (ControlBase child in children)
            {
                if (child.CompareById(id))
                    return child;
            }
            foreach (ControlBase child in children)
            {
                ControlBase found = child.FindChildById(id, depth - 1);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Union of the children's rectangles in client coordinates; invisibleSensitive leaves the
        /// invisible children out. Without children it is ControlRect.Zero.
        /// </summary>
        public ControlRect GetChildrenBounds(bool invisibleSensitive)
        {
            ControlRect result = ControlRect.Zero;
            bool first = true;
            foreach (ControlBase child in children)
            {
                if (invisibleSensitive && !child.Visible)
                    continue;

                result = first ? child.bounds : result.Union(child.bounds);
                first = false;
            }
            return result;
        }

        /// <summary>
        /// Lays the control and everything below it out again.
        /// </summary>
        public virtual void Invalidate()
        {
            foreach (ControlBase child in children.ToList())
                child.Invalidate();
        }

        #endregion

        #region Hit testing

        /// <summary>
        /// The topmost visible control under the screen point: the deepest child that contains it,
        /// this control if no child does (or it captures its children's events), null if the point
        /// is outside.
        /// </summary>
        public virtual ControlBase GetControlAtPos(Vector2 point)
        {
            if (!Visible || !ScreenRectangle.Contains(point))
                return null;

            if (!CaptureChildEvents)
            {
                foreach (ControlBase child in Children.Reverse())
                {
                    ControlBase control = child.GetControlAtPos(point);
                    if (control != null)
                        return control;
                }
            }
            return this;
        }

        /// <summary>
        /// Finds the control under the event's point and passes the preview to every control from
        /// this one down to it, outer controls first. Returns that control, or null.
        /// </summary>
        public ControlBase TunnelEvent(PreviewEventArgs e, TunnelEventType type)
        {
            ControlBase target = GetControlAtPos(e.MousePosition);
            if (target != null)
            {
                List<ControlBase> path = new List<ControlBase>();
                for (ControlBase control = target; control != parent; control = control.parent)
                    path.Insert(0, control);

                foreach (ControlBase control in path)
                {
                    if (type == TunnelEventType.MouseScroll)
                        control.OnPreviewMouseScroll((PreviewMouseScrollEventArgs)e);
                }
            }
            return target;
        }

        #endregion

        #region Drawing

        public void Draw()
        {
            if (Visible)
            {
                OnUpdate();
                OnDraw();
            }
        }

        /// <summary>
        /// Paints the control, then its children in ZOrder in the same GUI group.
        /// </summary>
        protected virtual void OnDraw()
        {
            Paint();
            foreach (ControlBase child in Children)
                child.Draw();
        }

        protected virtual void Paint()
        {
        }

        /// <summary>
        /// Runs once per drawn frame before the control is drawn.
        /// </summary>
        protected virtual void OnUpdate()
        {
        }

        #endregion

        #region Notifications

        protected virtual void OnLocationChanged()
        {
        }

        public virtual void OnSizeChanged()
        {
        }

        protected virtual void OnStyleNameChanged()
        {
        }

        public virtual void OnGotFocus(EventArgs e)
        {
        }

        public virtual void OnLostFocus(EventArgs e)
        {
        }

        #endregion

        #region Input

        public virtual void OnMouseDown(MouseEventArgs e)
        {
            if (MouseDown != null)
                MouseDown(this, e);
        }

        public virtual void OnMouseUp(MouseEventArgs e)
        {
        }

        public virtual void OnMouseClick(MouseEventArgs e)
        {
            if (MouseClick != null)
                MouseClick(this, e);
        }

        public virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        public virtual void OnMouseEnter(MouseEventArgs e)
        {
            if (MouseEnter != null)
                MouseEnter(this, e);
        }

        public virtual void OnMouseExit(MouseEventArgs e)
        {
            if (MouseExit != null)
                MouseExit(this, e);
        }

        public virtual void OnMouseScroll(MouseScrollEventArgs e)
        {
        }

        protected virtual void OnPreviewMouseScroll(PreviewMouseScrollEventArgs e)
        {
        }

        public virtual void OnKeyDown(KeyEventArgs e)
        {
        }

        public virtual void OnKeyUp(KeyEventArgs e)
        {
        }

        public virtual void OnTap(TouchEventArgs e)
        {
            if (Tap != null)
                Tap(this, e);
        }

        public virtual void OnSwipe(TouchEventArgs e)
        {
        }

        public virtual void OnPinchBegin(PinchEventArgs e)
        {
        }

        public virtual void OnPinchMove(PinchMoveEventArgs e)
        {
        }

        public virtual void OnPinchEnd(PinchEventArgs e)
        {
        }

        public virtual void OnFingerDragBegin(FingerDragBeginEventArgs e)
        {
        }

        public virtual void OnFingerDragMove(FingerDragMoveEventArgs e)
        {
        }

        public virtual void OnFingerDragEnd(FingerDragEndEventArgs e)
        {
        }

        public virtual void OnTwoFingerDragBegin(FingerDragBeginEventArgs e)
        {
        }

        public virtual void OnTwoFingerDragMove(FingerDragMoveEventArgs e)
        {
        }

        public virtual void OnTwoFingerDragEnd(FingerDragEndEventArgs e)
        {
        }

        #endregion
    }
}

/*
 * Base for clickable controls: it tracks whether the mouse is over the control and whether it is
 * pressed, for subclasses to read when painting. It also supplies a translucent white tint for the
 * disabled look.
 */
using Zalmelix.Core.Events;
using UnityEngine;

namespace Zalmelix.Core.Controls
{
    public abstract class ButtonBase : LayoutControl
    {
        protected bool isMouseOver = false;
        protected bool isMouseDown = false;

        public ButtonBase(string styleName)
            : base(styleName)
        {
            IsMouseDown = false;
            IsMouseOver = false;
            // Default tint alpha for disabled drawing; DisabledColor keeps red, green and blue at
            // 1, so only transparency changes.
            DisabledAlpha = 0.6f;
        }

        protected virtual bool IsMouseOver
        {
            get { return isMouseOver; }
            set { isMouseOver = value; }
        }

        protected virtual bool IsMouseDown
        {
            get { return isMouseDown; }
            set { isMouseDown = value; }
        }

        public float DisabledAlpha { get; set; }

        protected Color DisabledColor
        {
            get
            {
                return new Color(1.0f, 1.0f, 1.0f, DisabledAlpha);
            }
        }

        /// <summary>
        /// One-shot handler: it removes itself on the first global release and clears the pressed
        /// flag.
        /// </summary>
        void Instance_MouseUp(object sender, MouseEventArgs e)
        {
            GUIManager.Instance.MouseUp -= Instance_MouseUp;
            IsMouseDown = false;
        }

        public override void OnMouseUp(MouseEventArgs e)
        {
            IsMouseDown = false;
            base.OnMouseUp(e);
        }

        public override void OnMouseDown(MouseEventArgs e)
        {
            // Listening to the global MouseUp while pressed clears the pressed state even when the
            // mouse is released outside this control.
            GUIManager.Instance.MouseUp -= Instance_MouseUp;
            // Removing before adding keeps at most one subscription when presses repeat without a
            // release reaching this handler.
            GUIManager.Instance.MouseUp += Instance_MouseUp;
            IsMouseDown = true;
            base.OnMouseDown(e);
        }

        public override void OnMouseEnter(MouseEventArgs e)
        {
            IsMouseOver = true;
            base.OnMouseEnter(e);
        }

        public override void OnMouseExit(MouseEventArgs e)
        {
            IsMouseOver = false;
            base.OnMouseExit(e);
        }

        /// <summary>
        /// Empty by default; subclasses with layout containers override it to place their parts.
        /// </summary>
        protected override void Layout()
        {
        }
    }
}

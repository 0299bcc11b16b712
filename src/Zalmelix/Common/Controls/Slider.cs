/*
 * Base class for a slider whose Value is clamped between Min and Max and moved by dragging a
 * thumb; derived classes turn mouse movement into value changes. Pressing the thumb subscribes to
 * global mouse-move and mouse-up events, so the drag continues outside the control. Each move
 * passes the step since the last event to OnSliderThumbDrag, and mouse-up removes both
 * subscriptions. Changing Min or Max re-clamps the current value.
 */
using System;
using UnityEngine;
using Zalmelix.Core.Controls;
using Zalmelix.Core.Events;
using Zalmelix.Core;

namespace Zalmelix.Common.Controls
{
    public abstract class Slider : Control
    {
        #region Fields

        protected Button SliderThumb;

        protected GUIStyle backgroundStyle;


        #endregion Fields

        private Boolean isDraggingThumb;
        private Vector2 lastMousePosition;
        private Vector2 dragMousePosition;
        protected Vector2 dragMouseDistance;
        protected Rect backgroundRect;

        #region Constructor

        public Slider(String styleName, GUIStyle thumbStyle, GUIStyle backgroundStyle)
            : base(styleName)
        {
            SliderThumb = new Button(thumbStyle);
            // AutoSize is turned off so the thumb keeps the size given to it.
            SliderThumb.AutoSize = false;
            SliderThumb.MouseDown += OnSliderThumbDown;
            AddChild(SliderThumb);

            this.backgroundStyle = backgroundStyle;
        }
        #endregion Constructor

        #region Methods

        #region Own
        protected abstract void OnSliderThumbDrag(Vector2 delta);
        /// <summary>
        /// Unsubscribing in OnEndDrag with new delegates works because delegates to the same method
        /// on the same object compare equal.
        /// </summary>
        protected virtual void OnBeginDrag(Vector2 mousePosition) 
        {
            GUIManager.Instance.MouseMove += new MouseEventHandler(Screen_MouseMove);
            GUIManager.Instance.MouseUp += new MouseEventHandler(Screen_MouseUp);
            // Offset from the mouse to the thumb's top-left at the moment of the grab.
            dragMousePosition = SliderThumb.ScreenLeftTop - mousePosition;
            lastMousePosition = mousePosition;
            isDraggingThumb = true;
        }
        protected virtual void OnEndDrag(Vector2 mousePosition) 
        {
            isDraggingThumb = false;
            GUIManager.Instance.MouseMove -= new MouseEventHandler(Screen_MouseMove);
            GUIManager.Instance.MouseUp -= new MouseEventHandler(Screen_MouseUp);         
        }

        private void Screen_MouseMove(object sender, MouseEventArgs e)
        {
            if (isDraggingThumb)
            {
                Vector2 delta = e.MousePosition - lastMousePosition;
                // This expands to (mouse now - mouse at grab) - (thumb now - thumb at grab): the
                // distance the mouse has moved that the thumb has not yet followed. A mouse moved
                // 30 to the right with a thumb moved 20 gives 10.
                dragMouseDistance = dragMousePosition - (SliderThumb.ScreenLeftTop - GUIManager.Instance.MousePosition);
                OnSliderThumbDrag(delta);
                lastMousePosition = e.MousePosition;
            }
        }

        private void Screen_MouseUp(object sender, MouseEventArgs e)
        {
            if (isDraggingThumb)
            {
                OnEndDrag(e.MousePosition);
            }
        }


        private void OnSliderThumbDown(object sender, MouseEventArgs args)
        {
            // A second press during a drag is ignored, so the global handlers are not subscribed
            // twice.
            if (!isDraggingThumb)
            {
                OnBeginDrag(args.MousePosition);
            }
        }




      
        protected virtual void OnValueChanged()
        {
            if (ValueChanged != null)
                ValueChanged(this, EventArgs.Empty);
        }
        protected override void Paint()
        {

            if (backgroundStyle != null)
                backgroundStyle.Draw(backgroundRect, GUIContent.none, false, false, false, false);
        }
        #endregion Own
        #endregion Methods

        #region Properties

        #region Own
        private Single value;
        private Single min;
        public Single Min { get { return min; }
            // Re-assigning the stored value re-clamps it. For example, value 0.8 with Max set to
            // 0.5 becomes 0.5 and raises ValueChanged.
            set { min = value; Value = this.value; }
        }
        /// <summary>
        /// The default range is 0 to 1.
        /// </summary>
        private Single max = 1f;
        public Single Max { get { return max; }
            set { max = value; Value = this.value; }
        }


        #endregion Own
        #endregion Properties

        #region Events

        #region Own
        public event EventHandler ValueChanged;
        public Single Value
        {
            set
            {
                // value is the argument here and this.value is the field. A result that equals the
                // current value after clamping raises nothing.
                value = Mathf.Clamp(value, Min, Max);
                if (value != Value)
                {
                    this.value = value;
                    OnValueChanged();
                }
            }
            get { return value; }
        }
        #endregion Own
        #endregion Events
    }
}

/*
 * Base class for a scroll bar that keeps a clamped Value between Min and Max. Two step buttons and
 * a draggable thumb move that value. The negative and positive buttons change Value by
 * DefaultScrollDelta on mouse-down, and they raise Scroll only when the clamped value actually
 * moved. Pressing the thumb starts a drag: each OnUpdate turns the mouse movement into a delta for
 * the derived OnScrollThumbDrag, until a global mouse-up ends the drag. Every change to Value,
 * whatever its source, raises ValueChanged.
 */
using System;
using UnityEngine;
using Zalmelix.Common.Controls;
using Zalmelix.Core.Controls;
using Zalmelix.Core.Events;
using Zalmelix.Core;

public abstract class ScrollBar : Control
{


    #region Fields

    protected Button NegativeButton;
    protected Button PositiveButton;
    protected Button ScrollThumb;

    protected GUIStyle backgroundStyle;
    protected Rect backgroundRect;

    #endregion Fields

    /// <summary>
    /// True from thumb mouse-down until the next global mouse-up. While it is true, OnUpdate feeds
    /// mouse movement to OnScrollThumbDrag.
    /// </summary>
    private Boolean draggingThumb;
    /// <summary>
    /// Mouse position at the previous drag step, so each OnUpdate passes only the movement since
    /// the last frame.
    /// </summary>
    private Vector2 lastMousePosition;

    #region Methods

    #region Own
    public ScrollBar(String styleName, GUIStyle negativeStyle, GUIStyle positiveStyle, GUIStyle thumbStyle, GUIStyle backgroundStyle, Single defaultScrollDelta)
        : base(styleName)
    {

        DefaultScrollDelta = defaultScrollDelta;
        MinThumbSize = 10;
        LargeIncrementMultiplier = 5;

        // Each button is added as a child and wired through MouseDown, so steps happen when the
        // button is pressed, not when it is released.
        NegativeButton = new Button(negativeStyle);
        NegativeButton.MouseDown += OnNegativeButton;
        AddChild(NegativeButton);

        PositiveButton = new Button(positiveStyle);
        PositiveButton.MouseDown += OnPositiveButton;
        AddChild(PositiveButton);

        ScrollThumb = new Button(thumbStyle);
        ScrollThumb.MouseDown += OnScrollThumbDown;
        AddChild(ScrollThumb);

        this.backgroundStyle = backgroundStyle;
    }

    protected abstract void OnScrollThumbDrag(Vector2 delta);

    /// <summary>
    /// Ends any drag and detaches itself, so the global handler stays attached only for the span of
    /// one drag.
    /// </summary>
    private void Screen_MouseUp(object Sender, MouseEventArgs args)
    {
        if (draggingThumb)
            draggingThumb = false;
        GUIManager.Instance.MouseUp -= new MouseEventHandler(Screen_MouseUp);
    }

    private void OnScrollThumbDown(object sender, MouseEventArgs args)
    {
        if (!draggingThumb)
        {
            lastMousePosition = new Vector2(GUIManager.Instance.MousePosition.x, GUIManager.Instance.MousePosition.y);
            draggingThumb = true;
            // Mouse-up is watched globally while dragging, so a drag ends even when the button is
            // released off the bar.
            GUIManager.Instance.MouseUp += new MouseEventHandler(Screen_MouseUp);
        }
    }
    /// <summary>
    /// Steps down by DefaultScrollDelta. The setter clamps at Min, and once Value sits at Min the
    /// comparison skips Scroll.
    /// </summary>
    private void OnNegativeButton(object sender, MouseEventArgs args)
    {
        Single oldValue = Value;
        Value -= DefaultScrollDelta;
        if (oldValue != Value)
            OnScroll(new ScrollEventArgs(oldValue, Value));
    }
    /// <summary>
    /// Example: with Min 0, Max 10, Value 8 and a delta of 5, the sum 13 is clamped to 10 and
    /// Scroll(8, 10) is raised. A second press stays at 10 and raises nothing.
    /// </summary>
    private void OnPositiveButton(object sender, MouseEventArgs args)
    {
        Single oldValue = Value;
        Value += DefaultScrollDelta;
        if (oldValue != Value)
            OnScroll(new ScrollEventArgs(oldValue, Value));
    }
    protected virtual void OnScroll(ScrollEventArgs args)
    {
        if (Scroll != null)
            Scroll(this, args);
    }
    protected virtual void OnValueChanged()
    {
        if (ValueChanged != null)
            ValueChanged(this, EventArgs.Empty);
    }


    /// <summary>
    /// Drag motion is applied before the base update. Afterwards the bar is resized to its parent's
    /// size on every update, so while a parent exists any size set from outside is replaced.
    /// </summary>
    protected override void OnUpdate()
    {
        if (draggingThumb)
        {
            Vector2 delta = GUIManager.Instance.MousePosition - lastMousePosition;
            OnScrollThumbDrag(delta);
            lastMousePosition = new Vector2(GUIManager.Instance.MousePosition.x, GUIManager.Instance.MousePosition.y);
        }
        base.OnUpdate();

        if (Parent != null)
            Size = new Vector2(Parent.Width, Parent.Height);

    }
    /// <summary>
    /// Draws only the background, at backgroundRect, which this class never assigns.
    /// </summary>
    protected override void Paint()
    {
        if (backgroundStyle != null)
            backgroundStyle.Draw(backgroundRect, GUIContent.none, false, false, false, false);
    }

    #endregion Own
    #endregion Methods

    #region Properties

    #region Own

    public Single DefaultScrollDelta { get; set; }
    public Single MinThumbSize { get; set; }
    public Single LargeIncrementMultiplier { get; set; }

 
    /// <summary>
    /// Backing field of Value. It starts at 0, and Min and Max also default to 0, so Value stays 0
    /// until a range is set.
    /// </summary>
    private Single value;
    public Single Min { get; set; }
    public Single Max { get; set; }


    #endregion Own
    #endregion Properties

    #region Events

    #region Delegates

    public delegate void ScrollEventHandler(object sender, ScrollEventArgs args);

    #endregion Delegates

    #region Own

    public event ScrollEventHandler Scroll;
    public event EventHandler ValueChanged;


    public Single Value
    {
        set
        {
            // Inside the setter, value is the incoming argument and this.value is the field; in
            // the getter, value is the field. The comparison runs after clamping, so a set that
            // clamps to the current value raises nothing.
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

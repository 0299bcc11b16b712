/*
 * Routes Unity IMGUI events and FingerGestures touch callbacks to a tree of controls under one
 * Root container owned by a single static instance. OnGUI must be called for every GUI event:
 * Layout checks for screen size changes, Repaint raises mouse enter, exit and move and then draws
 * the tree, and key, mouse and scroll events are tunnelled through Root to find a target control.
 * Touch handlers are bound once in the constructor; each flips finger coordinates into GUI
 * coordinates, tunnels to a control, raises the public event and then calls the control. Begin
 * gestures store their target in a tracker so that move and end reach the same control, and focus
 * changes pass through a controller that notifies the old and new controls.
 */
using Zalmelix.Core.Controls;
using Zalmelix.Core.Events;
using System;
using UnityEngine;

namespace Zalmelix.Core
{
  //Ради удобства хранения и организации - работает как класс. Доступен напрямую по Zalmelix.Core.GUIManager.Instance
  public sealed class GUIManager
  {
#pragma warning disable 1591

    /// <summary>
    /// Shared counter for NeedControlId, which pre-increments it, so the first id handed out is 1;
    /// ResetStaticInstance does not reset it.
    /// </summary>
    private static int LastUsedControlId = 0;
    /// <summary>
    /// Built when the type is first used; the private constructor then binds to FingerGestures and
    /// sizes Root from Screen at that moment.
    /// </summary>
    public static readonly GUIManager Instance = new GUIManager();

    #region Events

    /// <summary>
    /// Public events fire after the target is found; the sender is the hit control or Root when
    /// nothing was hit, except KeyDown, which passes FocusedControl (possibly null), the gesture
    /// move and end events, which pass the tracked control, and ScreenResized, which passes the
    /// manager.
    /// </summary>
    public event KeyEventHandler KeyDown;
    public event MouseEventHandler MouseClick;
    public event MouseEventHandler MouseDown;
    public event MouseEventHandler MouseMove;
    public event MouseEventHandler MouseUp;
    public event PinchEventHandler PinchBegin;
    public event PinchEventHandler PinchEnd;
    public event PinchMoveEventHandler PinchMove;
    public event EventHandler ScreenResized;
    public event TouchEventHandler Tap;
    public event SwipeEventHandler Swipe;
    public event FingerDragBeginEventHandler FingerDragBegin;
    public event FingerDragEndEventHandler FingerDragEnd;
    public event FingerDragMoveEventHandler FingerDragMove;
    public event FingerDragBeginEventHandler TwoFingerDragBegin;
    public event FingerDragEndEventHandler TwoFingerDragEnd;
    public event FingerDragMoveEventHandler TwoFingerDragMove;

    #endregion

    #region Trackers

    /// <summary>
    /// Remembers which control received a gesture's begin so later move and end callbacks reach it.
    /// As a struct held in a field, assignments to its member change the stored value directly.
    /// </summary>
    private struct ControlAreaTracker
    {
      public ControlBase FocusedControl;

      public ControlAreaTracker(ControlBase focusedControl)
      {
        FocusedControl = focusedControl;
      }
    }

    /// <summary>
    /// Null means no gesture of that kind is running, and move and end callbacks are then ignored;
    /// a begin always sets it, to Root when nothing was hit, and end clears it.
    /// </summary>
    private ControlAreaTracker PinchTracker = new ControlAreaTracker(null);
    private ControlAreaTracker TwoFingerDragTracker = new ControlAreaTracker(null);
    private ControlAreaTracker FingerDragTracker = new ControlAreaTracker(null);

    #endregion 

    //Мышка
    public Vector2 MousePosition { get; private set; }

    //Корневой контейнер для всего GUI
    public Container Root { get; private set; }

    //Фокусированный контрол и выбранный контрол
    public ControlBase FocusedControl
    {
      // Focus state lives in the controller, which also raises the focus callbacks when it
      // changes.
      get { return focusedControlController.FocusedControl; }
    }

    //Контрол под курсором
    public ControlBase LastControlUnderMouse;

    //контрол, которому сообщaется об изменении состояния активации - при нажатии
    private FocusedControlController focusedControlController;

    //Состояние мыши при предыдущем обновлении
    private MouseState lastMouseState;

    //Для определения, изменился ли размер экрана
    private int screenHeight;
    private int screenWidth;

    /// <summary>
    /// Root must exist before OnScreenResize sizes it; the zeroed width and height are replaced
    /// there with the real screen size, so the first Layout pass sees no change.
    /// </summary>
    private GUIManager()
    {
      screenWidth = 0;
      screenHeight = 0;

      Root = new Container();
      Root.Id = "GUIManager.Root";
      lastMouseState = new MouseState();
      // The controller starts with no focus, so assigning null triggers no focus callbacks and
      // only sets IsEnabledAtDownEvent to false.
      focusedControlController.FocusedControl = null;
      // Nothing here removes these subscriptions, so the instance stays attached to the static
      // FingerGestures events.
      BindFingerGestures();
      OnScreenResize();
    }

    /// <summary>
    /// Подключается к fingerGestures
    /// </summary>
    private void BindFingerGestures()
    {
      FingerGestures.OnSwipe += FingerGestures_OnSwipe;
      FingerGestures.OnTap += FingerGestures_OnTap;
      FingerGestures.OnPinchBegin += FingerGestures_OnPinchBegin;
      FingerGestures.OnPinchMove += FingerGestures_OnPinchMove;
      FingerGestures.OnPinchEnd += FingerGestures_OnPinchEnd;

      FingerGestures.OnFingerDragBegin += FingerGestures_OnFingerDragBegin;
      FingerGestures.OnFingerDragMove += FingerGestures_OnFingerDragMove;
      FingerGestures.OnFingerDragEnd += FingerGestures_OnFingerDragEnd;

      FingerGestures.OnTwoFingerDragBegin += FingerGestures_OnTwoFingerDragBegin;
      FingerGestures.OnTwoFingerDragMove += FingerGestures_OnTwoFingerDragMove;
      FingerGestures.OnTwoFingerDragEnd += FingerGestures_OnTwoFingerDragEnd;
    }

    //Поиск контрола по Id
    public T FindControlById<T>(object id, int depth)
     where T: ControlBase
    {
      // Root is matched here before the search is handed to FindChildById with the same depth; if
      // Root matches but is not a T, the as cast returns null.
      if (Root.CompareById(id))
        return Root as T;

      return this.Root.FindChildById<T>(id, depth);
    }

    /// <summary>
    /// Установка контрола, как фокусированного
    /// </summary>
    public void FocusControl(ControlBase control)
    {
      // Goes through the controller, so the previous control gets OnLostFocus and the new one
      // OnGotFocus; passing null clears focus.
      focusedControlController.FocusedControl = control;
    }

    /// <summary>
    /// Управление ID.
    /// </summary>
    /// <returns></returns>
    public static int NeedControlId()
    {
      // Pre-increment: the first call returns 1, the next 2, so 0 is not handed out.
      LastUsedControlId++;
      return LastUsedControlId;
    }

    /// <summary>
    /// Создает события от мыши
    /// </summary>
    private void RaiseMouseEvents()
    {
      // Called once per Repaint. Hit testing uses the live event position, while the event
      // arguments use MousePosition, which OnGUI set from the same event just before.
      ControlBase underMouse = Root.GetControlAtPos(Event.current.mousePosition);
      MouseState state = MouseState.GetCurrentMouseState();
      // Compares against the state saved at the end of the previous call; the very first call
      // compares with the default zero position.
      bool mouseMoved = lastMouseState.IsMouseMoved(state);

      //Если тот же элемент под мышкой
      if (LastControlUnderMouse == underMouse)
      {
        // Same control as last time: only a move is reported, and nothing at all when the pointer
        // is over empty space.
        if (underMouse != null && mouseMoved)
        {
          underMouse.OnMouseMove(new MouseEventArgs(MousePosition, Events.MouseButton.None));
        }
      }
      //если другой контрол
      else
      {
        //если были другой контрол, выходим из предыдущего
        if (LastControlUnderMouse != null)
          LastControlUnderMouse.OnMouseExit(new MouseEventArgs(MousePosition, Events.MouseButton.None));

        // A different control: the previous one receives exit before the new one receives enter.
        if (underMouse != null)
          underMouse.OnMouseEnter(new MouseEventArgs(MousePosition, Events.MouseButton.None));
      }

      // The public MouseMove fires over empty space too, with Root as sender, whereas the control
      // callbacks above need a control under the pointer.
      if (mouseMoved && MouseMove != null)
      {
        if (underMouse != null)
          MouseMove(underMouse, new MouseEventArgs(MousePosition, Events.MouseButton.None));
        else
          MouseMove(Root, new MouseEventArgs(MousePosition, Events.MouseButton.None));
      }

      // Saved last so the next Repaint compares against this frame for both movement and enter or
      // exit.
      lastMouseState = state;
      LastControlUnderMouse = underMouse;
    }

    /// <summary>
    /// Replaces Root with a fresh empty container and resizes it to the screen. Focus, trackers,
    /// LastControlUnderMouse and the id counter are kept, so they may still refer to controls of
    /// the old tree, and the new Root gets no Id.
    /// </summary>
    public void ResetStaticInstance()
    {
      Instance.Root = new Container();//Сделано по требованию автотестов, никак не поможет юзеру
      OnScreenResize();
    }

    #region Fingers

    /// <summary>
    /// Flips y from screen space, where Unity input has its origin at the bottom left, to GUI space
    /// with its origin at the top left: on a 1080-high screen, finger y 100 becomes GUI y 980.
    /// </summary>
    private void FingerGestures_OnPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2)
    {
      Vector2 mousePos1 = new Vector2(fingerPos1.x, UnityEngine.Screen.height - fingerPos1.y);
      Vector2 mousePos2 = new Vector2(fingerPos2.x, UnityEngine.Screen.height - fingerPos2.y);

      // TunnelEvent returns the control that takes the pinch, or null; the public event fires
      // before the control's own callback.
      ControlBase underMouse = Root.TunnelEvent(new PreviewPinchEventArgs(mousePos1, mousePos2, fingerPos1, fingerPos2), TunnelEventType.PinchBegin);
      if (PinchBegin != null)
      {
        if (underMouse != null)
          PinchBegin(underMouse, new PinchEventArgs(mousePos1, mousePos2, fingerPos1, fingerPos2));
        else
          PinchBegin(Root, new PinchEventArgs(mousePos1, mousePos2, fingerPos1, fingerPos2));
      }

      // The target is stored so move and end reach it; with no hit, Root takes the whole gesture.
      if (underMouse != null)
      {
        PinchTracker.FocusedControl = underMouse;
        underMouse.OnPinchBegin(new PinchEventArgs(mousePos1, mousePos2, fingerPos1, fingerPos2));
      }
      else
      {
        PinchTracker.FocusedControl = Root;
        Root.OnPinchBegin(new PinchEventArgs(mousePos1, mousePos2, fingerPos1, fingerPos2));
      }
    }

    /// <summary>
    /// Ignored when no pinch began; the tracker is cleared after the control's callback, so a
    /// repeated end does nothing.
    /// </summary>
    private void FingerGestures_OnPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2)
    {
      Vector2 mousePos1 = new Vector2(fingerPos1.x, UnityEngine.Screen.height - fingerPos1.y);
      Vector2 mousePos2 = new Vector2(fingerPos2.x, UnityEngine.Screen.height - fingerPos2.y);

      if (PinchTracker.FocusedControl != null)
      {
        if (PinchEnd != null)
          PinchEnd(PinchTracker.FocusedControl, new PinchEventArgs(mousePos1, mousePos2, fingerPos1, fingerPos2));

        PinchTracker.FocusedControl.OnPinchEnd(new PinchEventArgs(mousePos1, mousePos2, fingerPos1, fingerPos2));
        PinchTracker.FocusedControl = null;
      }
    }

    /// <summary>
    /// Moves go to the begin target without new hit testing, so the control keeps the pinch
    /// wherever the fingers go.
    /// </summary>
    private void FingerGestures_OnPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta)
    {
      Vector2 mousePos1 = new Vector2(fingerPos1.x, UnityEngine.Screen.height - fingerPos1.y);
      Vector2 mousePos2 = new Vector2(fingerPos2.x, UnityEngine.Screen.height - fingerPos2.y);

      if (PinchTracker.FocusedControl != null)
      {
        if (PinchMove != null)
          PinchMove(PinchTracker.FocusedControl, new PinchMoveEventArgs(mousePos1, mousePos2, fingerPos1, fingerPos2, delta));

        PinchTracker.FocusedControl.OnPinchMove(new PinchMoveEventArgs(mousePos1, mousePos2, fingerPos1, fingerPos2, delta));
      }
    }

    /// <summary>
    /// Swipes are not tracked: one callback tunnels at the start position. The control receives
    /// plain TouchEventArgs without direction or velocity, which only the public Swipe event
    /// carries.
    /// </summary>
    private void FingerGestures_OnSwipe(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
      Vector2 mousePos = new Vector2(startPos.x, UnityEngine.Screen.height - startPos.y);

      ControlBase underMouse = Root.TunnelEvent(new PreviewFingerEventArgs(mousePos, startPos), TunnelEventType.Swipe);
      if (Swipe != null)
        if (underMouse != null)
          Swipe(underMouse, new SwipeEventArgs(mousePos, startPos, velocity, direction));
        else
          Swipe(Root, new SwipeEventArgs(mousePos, startPos, velocity, direction));

      // Unlike the begin gestures, there is no fallback to Root here.
      if (underMouse != null)
        underMouse.OnSwipe(new TouchEventArgs(mousePos, startPos));
    }

    /// <summary>
    /// A tap on a control focuses it before OnTap, as a mouse down does; a tap on empty space
    /// leaves focus unchanged.
    /// </summary>
    private void FingerGestures_OnTap(Vector2 fingerPos)
    {
      Vector2 mousePos = new Vector2(fingerPos.x, UnityEngine.Screen.height - fingerPos.y);

      ControlBase underMouse = Root.TunnelEvent(new PreviewFingerEventArgs(mousePos, fingerPos), TunnelEventType.Tap);
      if (Tap != null)
        if (underMouse != null)
          Tap(underMouse, new TouchEventArgs(mousePos, fingerPos));
        else
          Tap(Root, new TouchEventArgs(mousePos, fingerPos));

      if (underMouse != null)
      {
        focusedControlController.FocusedControl = underMouse;
        underMouse.OnTap(new TouchEventArgs(mousePos, fingerPos));
      }
    }

    /// <summary>
    /// fingerIndex is not read: one tracker holds one target, and a newer begin replaces it. Both
    /// the current and the start position are flipped into GUI space.
    /// </summary>
    private void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
      Vector2 mousePos = new Vector2(fingerPos.x, UnityEngine.Screen.height - fingerPos.y);
      Vector2 mouseStartPos = new Vector2(startPos.x, UnityEngine.Screen.height - startPos.y);

      ControlBase underMouse = Root.TunnelEvent(new PreviewFingerDragEventArgs(mousePos, mouseStartPos, fingerPos, startPos), TunnelEventType.FingerDragBegin);
      if (FingerDragBegin != null)
      {
        if (underMouse != null)
          FingerDragBegin(underMouse, new FingerDragBeginEventArgs(mousePos, mouseStartPos, fingerPos, startPos));
        else
          FingerDragBegin(Root, new FingerDragBeginEventArgs(mousePos, mouseStartPos, fingerPos, startPos));
      }

      if (underMouse != null)
      {
        FingerDragTracker.FocusedControl = underMouse;
        underMouse.OnFingerDragBegin(new FingerDragBeginEventArgs(mousePos, mouseStartPos, fingerPos, startPos));
      }
      else
      {
        FingerDragTracker.FocusedControl = Root;
        Root.OnFingerDragBegin(new FingerDragBeginEventArgs(mousePos, mouseStartPos, fingerPos, startPos));
      }
    }

    /// <summary>
    /// Ignored when no drag began; the tracker is cleared after the control is notified.
    /// </summary>
    private void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
      Vector2 mousePos = new Vector2(fingerPos.x, UnityEngine.Screen.height - fingerPos.y);

      if (FingerDragTracker.FocusedControl != null)
      {
        if (FingerDragEnd != null)
          FingerDragEnd(FingerDragTracker.FocusedControl, new FingerDragEndEventArgs(mousePos, fingerPos));

        FingerDragTracker.FocusedControl.OnFingerDragEnd(new FingerDragEndEventArgs(mousePos, fingerPos));
        FingerDragTracker.FocusedControl = null;
      }
    }

    /// <summary>
    /// Positions are flipped but delta is passed unchanged, so its y keeps the finger-space
    /// direction.
    /// </summary>
    private void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
      Vector2 mousePos = new Vector2(fingerPos.x, UnityEngine.Screen.height - fingerPos.y);

      if (FingerDragTracker.FocusedControl != null)
      {
        if (FingerDragMove != null)
          FingerDragMove(FingerDragTracker.FocusedControl, new FingerDragMoveEventArgs(mousePos, fingerPos, delta));

        FingerDragTracker.FocusedControl.OnFingerDragMove(new FingerDragMoveEventArgs(mousePos, fingerPos, delta));
      }
    }

    /// <summary>
    /// Same flow as the one-finger drag but with its own tracker, so a one-finger and a two-finger
    /// drag are followed independently.
    /// </summary>
    private void FingerGestures_OnTwoFingerDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
      Vector2 mousePos = new Vector2(fingerPos.x, UnityEngine.Screen.height - fingerPos.y);
      Vector2 mouseStartPos = new Vector2(startPos.x, UnityEngine.Screen.height - startPos.y);

      ControlBase underMouse = Root.TunnelEvent(new PreviewFingerDragEventArgs(mousePos, mouseStartPos, fingerPos, startPos), TunnelEventType.TwoFingerDragBegin);
      if (TwoFingerDragBegin != null)
      {
        if (underMouse != null)
          TwoFingerDragBegin(underMouse, new FingerDragBeginEventArgs(mousePos, mouseStartPos, fingerPos, startPos));
        else
          TwoFingerDragBegin(Root, new FingerDragBeginEventArgs(mousePos, mouseStartPos, fingerPos, startPos));
      }

      if (underMouse != null)
      {
        TwoFingerDragTracker.FocusedControl = underMouse;
        underMouse.OnTwoFingerDragBegin(new FingerDragBeginEventArgs(mousePos, mouseStartPos, fingerPos, startPos));
      }
      else
      {
        TwoFingerDragTracker.FocusedControl = Root;
        Root.OnTwoFingerDragBegin(new FingerDragBeginEventArgs(mousePos, mouseStartPos, fingerPos, startPos));
      }
    }

    /// <summary>
    /// Ignored when no two-finger drag began; the tracker is cleared after notifying.
    /// </summary>
    private void FingerGestures_OnTwoFingerDragEnd(Vector2 fingerPos)
    {
      Vector2 mousePos = new Vector2(fingerPos.x, UnityEngine.Screen.height - fingerPos.y);

      if (TwoFingerDragTracker.FocusedControl != null)
      {
        if (TwoFingerDragEnd != null)
          TwoFingerDragEnd(TwoFingerDragTracker.FocusedControl, new FingerDragEndEventArgs(mousePos, fingerPos));

        TwoFingerDragTracker.FocusedControl.OnTwoFingerDragEnd(new FingerDragEndEventArgs(mousePos, fingerPos));
        TwoFingerDragTracker.FocusedControl = null;
      }
    }

    /// <summary>
    /// Goes to the begin target without new hit testing; delta is not flipped.
    /// </summary>
    private void FingerGestures_OnTwoFingerDragMove(Vector2 fingerPos, Vector2 delta)
    {
      Vector2 mousePos = new Vector2(fingerPos.x, UnityEngine.Screen.height - fingerPos.y);

      if (TwoFingerDragTracker.FocusedControl != null)
      {
        if (TwoFingerDragMove != null)
          TwoFingerDragMove(TwoFingerDragTracker.FocusedControl, new FingerDragMoveEventArgs(mousePos, fingerPos, delta));

        TwoFingerDragTracker.FocusedControl.OnTwoFingerDragMove(new FingerDragMoveEventArgs(mousePos, fingerPos, delta));
      }
    }

    #endregion

    /// <summary>
    /// Рисует во время прохождения OnGUI
    /// Сама проверяет, заново или нет расчитывать layout, потому что OnGUI в GUILayout может состоять из нескольких проходов
    /// </summary>
    public void OnGUI()
    {
      // Unity calls OnGUI once per event, each time with a single event type; types not listed
      // here are ignored.
      switch (Event.current.type)
      {
        case EventType.Layout:
          {
            // Size is checked on Layout, so a resize is applied before the Repaint that draws it.
            if (screenWidth != Screen.width || screenHeight != Screen.height)
              OnScreenResize();

            // MousePosition is refreshed only on Layout and Repaint; the key, mouse and scroll
            // cases reuse the latest of those values.
            MousePosition = Event.current.mousePosition;
            break;
          }
        case EventType.Repaint:
          {
            MousePosition = Event.current.mousePosition;
            // Mouse enter, exit and move are raised before drawing, so changes they make appear in
            // this frame's draw.
            RaiseMouseEvents();

            Root.Draw();
            
            break;
          }
        case EventType.KeyDown:
          {
            // The control hears the key before the public event; the event is raised even with no
            // focus, with a null sender.
            if (FocusedControl != null)
              FocusedControl.OnKeyDown(new KeyEventArgs(Event.current.keyCode, Event.current.character));

            if (KeyDown != null)
              KeyDown(FocusedControl, new KeyEventArgs(Event.current.keyCode, Event.current.character));

            break;
          }
        case EventType.KeyUp:
          {
            // KeyUp has no public event; only the focused control hears it.
            if (FocusedControl != null)
              FocusedControl.OnKeyUp(new KeyEventArgs(Event.current.keyCode, Event.current.character));
            break;
          }
        case EventType.MouseDown:
          {
            //Создаем события
            ControlBase underMouse = Root.TunnelEvent(new PreviewMouseEventArgs(MousePosition), TunnelEventType.MouseDown);
            // The public event fires before focus moves. A press on empty space raises the event
            // with Root but leaves focus unchanged.
            if (MouseDown != null)
            {
              if (underMouse != null)
                MouseDown(underMouse, new MouseEventArgs(MousePosition, GUIHelper.MouseButtonIndexToMouseButton(Event.current.button)));
              else
                MouseDown(Root, new MouseEventArgs(MousePosition, GUIHelper.MouseButtonIndexToMouseButton(Event.current.button)));
            }

            if (underMouse != null)
            {
              //устанавливаем фокусированный контрол
              focusedControlController.FocusedControl = underMouse;
              // Focus is assigned just before, which also records whether the control is enabled
              // for the click check on mouse up.
              underMouse.OnMouseDown(new MouseEventArgs(MousePosition, GUIHelper.MouseButtonIndexToMouseButton(Event.current.button)));
            }

            break;
          }
        case EventType.MouseUp:
          {
            //Создаем событие
            ControlBase underMouse = Root.TunnelEvent(new PreviewMouseEventArgs(MousePosition), TunnelEventType.MouseUp);
            if (MouseUp != null)
            {
              if (underMouse != null)
                MouseUp(underMouse, new MouseEventArgs(MousePosition, GUIHelper.MouseButtonIndexToMouseButton(Event.current.button)));
              else
                MouseUp(Root, new MouseEventArgs(MousePosition, GUIHelper.MouseButtonIndexToMouseButton(Event.current.button)));
            }

            if (underMouse != null)
            {
              underMouse.OnMouseUp(new MouseEventArgs(MousePosition, GUIHelper.MouseButtonIndexToMouseButton(Event.current.button)));

              // A click needs the release to hit the focused control, and that control to have
              // been enabled when focus was last assigned. Example: press on A and release on B
              // gives B a MouseUp but no click.
              if (underMouse == FocusedControl && focusedControlController.IsEnabledAtDownEvent)
              {
                underMouse.OnMouseClick(new MouseEventArgs(MousePosition, GUIHelper.MouseButtonIndexToMouseButton(Event.current.button)));

                if (MouseClick != null)
                  MouseClick(underMouse, new MouseEventArgs(MousePosition, GUIHelper.MouseButtonIndexToMouseButton(Event.current.button)));
              }
            }
            break;
          }
        case EventType.ScrollWheel:
          {
            // Only the vertical wheel delta is forwarded; there is no public scroll event, and
            // nothing happens over empty space.
            ControlBase underMouse = Root.TunnelEvent(new PreviewMouseScrollEventArgs(MousePosition, Event.current.delta.y), TunnelEventType.MouseScroll);
            if (underMouse != null)
            {
              underMouse.OnMouseScroll(new MouseScrollEventArgs(MousePosition, GUIHelper.MouseButtonIndexToMouseButton(Event.current.button), Event.current.delta.y));
            }

            break;
          }
      }
    }

    private void OnScreenResize()
    {
      // Records the size for the Layout check in OnGUI and makes Root fill the screen from the top
      // left before listeners hear ScreenResized.
      screenWidth = Screen.width;
      screenHeight = Screen.height;
      Root.Width = Screen.width;
      Root.Height = Screen.height;
      Root.LeftTop = Vector2.zero;
      Root.Invalidate();

      if (ScreenResized != null)
        ScreenResized(this, EventArgs.Empty);
    }

    /// <summary>
    /// Управление фокусным контролом
    /// </summary>
    private struct FocusedControlController
    {
      /// <summary>
      /// Used only through the field in GUIManager, so the setter below changes that stored value.
      /// </summary>
      private ControlBase focusedControl;
      /// <summary>
      /// Enabled state of the focused control, captured at every assignment; mouse up uses it to
      /// deny a click to a control that was disabled at press time.
      /// </summary>
      private bool isEnabledAtDownEvent;
      public bool IsEnabledAtDownEvent { get { return isEnabledAtDownEvent; } }

      public ControlBase FocusedControl
      {
        get
        {
          return focusedControl;
        }
        set
        {
          // Focus callbacks fire only on a change: the old control loses focus before the new one
          // gains it.
          if (focusedControl != value)
          {
            ControlBase lastFocusedControl = focusedControl;
            if (lastFocusedControl != null)
              lastFocusedControl.OnLostFocus(EventArgs.Empty);

            focusedControl = value;
            if (focusedControl != null)
              focusedControl.OnGotFocus(EventArgs.Empty);
          }

          // Runs on every assignment, so setting the same control again refreshes the enabled
          // snapshot without focus callbacks.
          if (focusedControl != null)
            isEnabledAtDownEvent = focusedControl.Enabled;
          else
            isEnabledAtDownEvent = false;
        }
      }
    }

    /// <summary>
    /// Данные о состоянии мыши
    /// </summary>
    private struct MouseState
    {
      public Vector2 Position;

      /// <summary>
      /// Изменилась ли позиция мыши по сравнению с newState
      /// </summary>
      public bool IsMouseMoved(MouseState newState)
      {
        // float.Epsilon is the smallest positive float, so any nonzero offset counts as a move and
        // only identical positions count as still.
        return (this.Position - newState.Position).magnitude >= float.Epsilon;
      }

      /// <summary>
      /// Получение состояния мыши.
      /// </summary>
      public static MouseState GetCurrentMouseState()
      {
        // Reads the current IMGUI event, so it is only meaningful while an OnGUI event is being
        // processed.
        return new MouseState()
        {
          Position = Event.current.mousePosition,
        };
      }
    }
#pragma warning restore 1591
  }
}

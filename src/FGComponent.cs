/*
 * Base for components that receive per-frame touch data: enabling subscribes to the FingerGestures
 * fingers-updated event, disabling unsubscribes, and each notification passes
 * FingerGestures.Touches to the subclass's OnUpdate.
 */
using UnityEngine;

/// <summary>
/// Base class for Finger Gestures components
/// </summary>
public abstract class FGComponent : MonoBehaviour
{
  public delegate void EventDelegate<T>(T source) where T : FGComponent;

  protected virtual void Awake()
  {
  }

  protected virtual void Start()
  {
  }

  protected virtual void OnEnable()
  {
    FingerGestures.OnFingersUpdated += FingerGestures_OnFingersUpdated;
  }

  protected virtual void OnDisable()
  {
    FingerGestures.OnFingersUpdated -= FingerGestures_OnFingersUpdated;
  }

  void FingerGestures_OnFingersUpdated()
  {
    OnUpdate(FingerGestures.Touches);
  }

  protected abstract void OnUpdate(FingerGestures.IFingerList touches);

}

using UnityEngine;

/// <summary>
/// Generic base class for 'averaged' touch gesture recognition.
/// This class can accumulate positions from multiple fingers, in average
/// </summary>
public abstract class AveragedGestureRecognizer : GestureRecognizer
{
  /// <summary>
  /// Required finger count.
  /// </summary>
  public int RequiredFingerCount = 1;

  /// <summary>
  /// Both positions stay at zero until a subclass sets them.
  /// </summary>
  private Vector2 startPos = Vector2.zero;
  private Vector2 pos = Vector2.zero;


  protected AveragedGestureRecognizer()
  {
  }

  /// <summary>
  /// Lets the required count be set per instance through the public field instead of a fixed value.
  /// </summary>
  protected override int GetRequiredFingerCount()
  {
    return RequiredFingerCount;
  }

  /// <summary>
  /// The accumulated initial touch position for this gesture
  /// </summary>
  public Vector2 StartPosition
  {
    get { return startPos; }
    protected set { startPos = value; }
  }

  /// <summary>
  /// The accumulated touch position for this gesture
  /// </summary>
  public Vector2 Position
  {
    get { return pos; }
    protected set { pos = value; }
  }

}

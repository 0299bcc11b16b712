// Stands in for GestureRecognizer of the outside FingerGestures plug-in, written from its one
// subclass (AveragedGestureRecognizer.cs). It derives from the game's FGComponent, so the game
// project compiles this file (see src/Game.csproj).
using UnityEngine;

public abstract class GestureRecognizer : FGComponent
{
  /// <summary>How many fingers the gesture needs.</summary>
  protected abstract int GetRequiredFingerCount();
}

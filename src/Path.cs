using UnityEngine;

/// <summary>
/// Base path class
/// </summary>
public abstract class Path 
{
	/// <summary>
	/// A new path starts inactive until Reset activates it.
	/// </summary>
	public Path ()
	{
        Active = false;
	}

    public bool Active
    {
        get;
        protected set;
    }

	/// <summary>
	/// Derived paths call this after building so the path counts as running; the transform is not
	/// used here.
	/// </summary>
	public virtual void Reset(Transform t)
	{
		Active = true;
	}

	/// <summary>
	/// Moves the specified world transform.
	/// </summary>
	/// <returns><c>true</c>, if moved, <c>false</c> otherwise.</returns>
	/// <param name="t">Transform</param>
	/// <param name="worldSpeed">World speed.</param>
	/// <param name="remainingTime">Remaining time.</param>
	public abstract bool WorldMove(Transform t, float worldSpeed, ref float remainingTime);

	/// <summary>
	/// Moves the specified local transform.
	/// </summary>
	/// <returns><c>true</c>, if moved, <c>false</c> otherwise.</returns>
	/// <param name="t">Transform</param>
	/// <param name="worldSpeed">World speed.</param>
	/// <param name="remainingTime">Remaining time.</param>
	public abstract bool LocalMove(Transform t, float worldSpeed, ref float remainingTime);

	/// <summary>
	/// States that the path can move objects externally
	/// </summary>
	/// <value><c>true</c> if this instance can process external movement; otherwise, <c>false</c>.</value>
	public abstract bool CanProcessExternalMovement { get; }
}

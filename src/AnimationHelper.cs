/*
 * Static helpers that read or write the normalized time and normalized speed of a named clip in a
 * GameObject's legacy Animation component.
 */
using UnityEngine;

public class AnimationHelper
{
	#region Methods
	public static float SetNormalizedTime (GameObject gameObject, string clipName, float normalizedTime)
	{
		// Returns the value just assigned.
		return gameObject.animation [clipName].normalizedTime = normalizedTime;
	}

	public static float GetNormalizedTime (GameObject gameObject, string clipName)
	{
		return gameObject.animation [clipName].normalizedTime;
	}

	public static void SetSpeed (GameObject gameObject, string clipName, float normalizedSpeed)
	{
		gameObject.animation [clipName].normalizedSpeed = normalizedSpeed;
	}

	#endregion
}

/*
 * A Path whose world and local moves do nothing and return true, and which reports that it accepts
 * external movement.
 */
using UnityEngine;

public class SubTransformPath : Path
{
	public SubTransformPath ()
	{
	}
	
	public override bool WorldMove (Transform t, float worldSpeed, ref float remainingTime)
	{
		return true;
	}
	
	public override bool LocalMove (Transform t, float worldSpeed, ref float remainingTime)
	{
		return true;
	}
	
	public override bool CanProcessExternalMovement {
		get {
			return true;
		}
	}
}

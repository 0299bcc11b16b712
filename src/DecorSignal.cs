/*
 * A pooled object that, when it goes back to the pool, detaches from its parent and moves 50 units
 * up.
 */
using UnityEngine;

public class DecorSignal : MainPoolObject
{

	public DecorSignal ()
	{
	}
	
	protected override void DoPrepareForReUse ()
	{
	}
	
	protected override void DoPrepareForPool ()
	{
		transform.parent = null;
		transform.position+=new Vector3(0, 50, 0);
	}
}

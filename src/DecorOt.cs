/*
 * A pooled object that moves its first child to a random local X between -1.8 and 1.8, once on
 * first awake and again on every reuse.
 */
using UnityEngine;

public class DecorOt : PoolObject
{
	public DecorOt ()
	{
	}

	public Transform ChildObject {
		get {
			return transform.GetChild (0);
		}
	}
	
	protected override void OnAwake ()
	{
		ChildObject.localPosition = ChildObject.localPosition.WithX (Random.Range (-1.8f, 1.8f));
		base.OnAwake ();
	}
	
	protected override void DoPrepareForReUse ()
	{
		ChildObject.localPosition = ChildObject.localPosition.WithX (Random.Range (-1.8f, 1.8f));
	}
	
	protected override void DoPrepareForPool ()
	{
	}
}

/*
 * Remembers its local position on first awake and puts itself back there each time it is reused
 * from the pool.
 */
using UnityEngine;

public class GroupDiamond : PoolObject
{
	
	Vector3 groupPosition;
	
	public GroupDiamond ()
	{
	}
	
	protected override void OnAwake ()
	{
		groupPosition = transform.localPosition;
		base.OnAwake ();
	}
	
	protected override void DoPrepareForReUse ()
	{
		transform.localPosition = groupPosition;
	}
	
	protected override void DoPrepareForPool ()
	{
	}
}

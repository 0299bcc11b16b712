/*
 * Wide trigger that starts the child ZBDAttack's swing when the character enters it.
 */
using UnityEngine;

/// <summary>
/// Collides with player - Triggers physics attacks on zombies
/// </summary>
public class ZBDColliderOptimizer : PoolObject
{
	private ZBDAttack zbdPhysics;
	
	protected override void OnAwake()
	{
        zbdPhysics = GetComponentInChildren<ZBDAttack>();
        (collider as SphereCollider).radius = GameSystem.Speed * 0.5f;
        base.OnAwake();
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject == GameSystem.CharacterNode.gameObject)
		{
			zbdPhysics.Animate();
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
	    if (collider.gameObject == GameSystem.CharacterNode.gameObject)
		{
		}
	}

    protected override void DoPrepareForReUse()
    {
    }

    protected override void DoPrepareForPool()
    {
    }
}

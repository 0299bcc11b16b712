/*
 * Pooled trigger that reports the character's entry to GraphFollower only once; the flag is
 * cleared when the pool reuses the object.
 */
using UnityEngine;

public class GraphTurnEndPoint : GraphObject
{
    private bool Runned = false;

    protected override void DoPrepareForPool()
    {
    }
    protected override void DoPrepareForReUse()
    {
        Runned = false;
    }

	public void OnTriggerEnter(Collider other)
	{
        if (!Runned && GameSystem.CharacterNode.gameObject == other.gameObject)
        {
            GraphFollower.Instance.ProcessTurnEndPointColliderCrash(this);
            Runned = true;
        }
        
	}
}

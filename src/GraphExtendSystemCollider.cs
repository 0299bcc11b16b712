/*
 * One-shot trigger per reuse: the first time the graph follower's object enters it, the graph is
 * extended from this node, and then the follower's current path is completed.
 */
using UnityEngine;

public class GraphExtendSystemCollider : GraphObject
{
    bool Runned;

    protected override void DoPrepareForPool()
    {
        //do nothing
    }

    protected override void DoPrepareForReUse()
    {
        Runned = false;
    }

    protected void OnTriggerEnter(Collider other)
    {
        if (!Runned && GraphFollower.Instance.gameObject == other.gameObject)
        {
            Runned = true;

            GraphMaker.ExtendGraphNode(Node);

            GraphFollower.Instance.CompletePath();
        }
    }
}

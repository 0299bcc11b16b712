/*
 * Enter point of a node that tells the character it has entered the node when the character's
 * object enters its trigger; the flag set on contact is cleared each time the point is reused.
 */
using UnityEngine;

public class GraphEnterPoint : GraphContactPoint
{
    protected bool colliderRunned;

    protected override void DoPrepareForReUse()
    {
        base.DoPrepareForReUse();
        colliderRunned = false;
    }

    public GraphExitPoint ContactedExitPoint
    {
        get { return ContactedPoint as GraphExitPoint; }
    }

    protected void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == GameSystem.CharacterNode.gameObject)
        {
            colliderRunned = true;
            GameSystem.CharacterNode.OnEnterToNode(Node);
        }
    }
}

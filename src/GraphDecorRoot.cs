/*
 * Decorates its parent node at most once per trip out of the pool: the flag is set on reuse even
 * when the node is not decoratable, and is cleared only when pooled.
 */
using UnityEngine;

public class GraphDecorRoot : GraphObject
{
    public bool Decorated { get; protected set; }

    protected override void OnAwake()
    {
        Decorated = false;
        base.OnAwake();
    }

    protected override GraphNode GetNode()
    {
        return transform.parent.GetComponent<GraphNode>();
    }

    protected override void DoPrepareForReUse()
    {
        if (!Decorated)
        {
            if (Node.IsDecoratable)
            {
                GraphMaker.DecorateNode(Node, 0);
            }
            Decorated = true;
        }
    }

    protected override void DoPrepareForPool()
    {
        Decorated = false;
    }
}

/*
 * Graph node that cannot be decorated and grows the graph recursively. For each exit point with no
 * connected node, it takes a node from the pool, links that node's enter point and records it
 * through a weak reference. It then extends from each exit with depth reduced by one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GraphTurningNode : GraphNode
{
    public override bool IsDecoratable
    {
        get
        {
            return false;
        }
    }

    public override void ExtendGraph(int depth, List<WeakReference<GameObject>> createdObjectContainer)
    {
        if (depth > 0)
        {
            if (IsNameSpaceChanger)
            {
                GameSystem.TryChangeActiveSpace(NameSpace);
            }

            foreach (GraphExitPoint ep in ExitPoints)
            {
                if (ep.ContactedEnterPoint == null)
                {
                    GameObject graphObject = null;
                    // A namespace-changing node requests a gate node named from its own namespace
                    // and the active space's name; any other node requests a main node of the
                    // active space.
                    graphObject = PoolSystem.NeedObject(IsNameSpaceChanger ? GraphNameSpace.MakeGateNodeName(NameSpace, GameSystem.ActiveSpace.Name) : GameSystem.ActiveSpace.MakeMainNodeName());
                    GraphNode node = graphObject.GetComponent<GraphNode>();
                    ep.ContactedEnterPoint = node.EnterPoint;
                    createdObjectContainer.Add(new WeakReference<GameObject>(node.gameObject));
                }
                // Exits that are already connected are still descended into, so depth 2 reaches
                // two levels of nodes beyond this one.
                ep.ContactedEnterPoint.Node.ExtendGraph(depth - 1, createdObjectContainer);
            }
        }
    }
}

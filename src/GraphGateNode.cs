/*
 * A node that takes no decoration. While depth remains, it attaches a pooled straight main node of
 * the active name space to each free exit, then extends every child.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GraphGateNode : GraphNode
{
	public GraphGateNode()
	{
	}

	#region GraphNode overrides

	public override bool IsDecoratable
	{
		get { return false; }
	}

	public override void ExtendGraph(int depth, List<WeakReference<GameObject>> createdObjectContainer)
	{
		if (depth > 0)
		{
			foreach (var exitPoint in ExitPoints)
			{
				if (exitPoint.ContactedEnterPoint == null)
				{
					GameObject newObject = null;
					newObject = PoolSystem.NeedObject(GameSystem.ActiveSpace.MakeMainNodeName());
					GraphNode graphNode = newObject.GetComponent<GraphNode>();
					exitPoint.ContactedEnterPoint = graphNode.EnterPoint;
					
					createdObjectContainer.Add(new WeakReference<GameObject>(graphNode.gameObject));
				}
				// Children receive at least depth 1. A gate reached with depth 1 still has its new
				// node extend one more level.
				exitPoint.ContactedEnterPoint.Node.ExtendGraph(Mathf.Max(1, depth - 1), createdObjectContainer);
			}
		}
	}

	#endregion
}

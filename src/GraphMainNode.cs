/*
 * The decoratable node type. It measures its length along the forward exit. It grows the graph by
 * connecting pooled nodes whose prefab names come from the active name space. A node marked as a
 * name space changer first asks to switch the active space, then requests a gate prefab. If the
 * pool returns nothing, it falls back to a straight main node.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GraphMainNode : GraphNode
{
	public GraphMainNode()
	{
	}

	#region GraphNode overrides

	public override bool IsDecoratable
	{
		get { return true; }
	}

	#endregion

    /// <summary>
    /// Returns the node behind the first connected exit, or null when no exit is connected yet.
    /// </summary>
    public GraphNode ChildNode
    {
        get
        {
            GraphNode result = null;
            var contactedExitPoints = GetContactedExitPoints();
            if (contactedExitPoints.Count > 0)
            {
                result = contactedExitPoints[0].ContactedEnterPoint.Node;
            }
            return result;
        }
    }

	/// <summary>
	/// Both lengths run to the exit named ExitPointF, not to the first exit the base class uses.
	/// </summary>
	public override float GetWorldLength()
	{
		return EnterPoint.transform.position.DistanceTo(ExitPointF.transform.position);
	}

	public override float GetLocalLength()
	{
		return EnterPoint.transform.localPosition.DistanceTo(ExitPointF.transform.localPosition);
	}
	
	public override void ExtendGraph(int depth, List<WeakReference<GameObject>> createdObjectContainer)
	{
		if (depth > 0)
		{
			// The switch happens before any name is built, so the names below use whatever space
			// is active after the request.
			if (IsNameSpaceChanger)
			{
				GameSystem.TryChangeActiveSpace(NameSpace);
			}
			foreach (var exitPoint in ExitPoints)
			{
				if (exitPoint.ContactedEnterPoint == null)
				{
					GameObject newObject = null;
					// A changer asks for the gate prefab chosen by its own space. Any other node
					// rolls a direction group for a regular node name.
					newObject = PoolSystem.NeedObject(IsNameSpaceChanger ? GraphNameSpace.MakeGateNodeName(NameSpace, GameSystem.ActiveSpace.Name) : GameSystem.ActiveSpace.MakeNodeName());
					// A name with no pooled object or prefab yields null here. The straight main
					// node name is the fallback.
					if (newObject == null)
					{
						newObject = PoolSystem.NeedObject(GameSystem.ActiveSpace.MakeMainNodeName());
					}
					GraphNode graphNode = newObject.GetComponent<GraphNode>();
					exitPoint.ContactedEnterPoint = graphNode.EnterPoint;
					
					createdObjectContainer.Add(new WeakReference<GameObject>(graphNode.gameObject));
				}
				// Existing and new children alike are extended one level shallower, so depth 0
				// stops the recursion.
				exitPoint.ContactedEnterPoint.Node.ExtendGraph(depth - 1, createdObjectContainer);
			}
		}
	}
}

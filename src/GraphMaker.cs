/*
 * Builds, decorates and prunes the track graph. CreateGraphRootNode places an undecorated straight
 * root at the origin. ExtendGraphNode then runs each time the graph grows from a node. It first
 * returns nodes off that node's ancestor chain to the pool, then extends new nodes to the
 * configured depth. Last, it walks the graph from the forward exit, decorating undecorated nodes.
 * Decoration consumes a queued template list per node when one exists. Otherwise it samples the
 * node at fixed intervals and places random decors, subject to lane constraints.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class GraphMaker
{
	/// <summary>
	/// Every node handed out by extension is tracked here as a weak reference. Cleanup visits the
	/// list to prune or pool nodes.
	/// </summary>
	public static List<WeakReference<GameObject>> ActiveGraphNodes
		= new List<WeakReference<GameObject>>();
	/// <summary>
	/// Each inner list decorates exactly one node and is removed once used, front first.
	/// </summary>
	public static List<List<InternalDecorationTemplate>> PredefinedDecorationTemplates
		= new List<List<InternalDecorationTemplate>>();
	
	/// <summary>
	/// Depth-first walk. Each connected exit converts the incoming distance through
	/// UpdateDecorationDistance before recursing. Nodes already decorated are passed over but still
	/// walked through.
	/// </summary>
	static void WalkGraphForDecoration(GraphEnterPoint enterPoint, float whereAreWe)
	{
		if (enterPoint.Node.IsDecoratable && !enterPoint.Node.DecorRoot.Decorated)
		{
			DecorateNode(enterPoint.Node, whereAreWe);
		}
		
		List<GraphExitPoint> contactedExitPoints = enterPoint.Node.GetContactedExitPoints();
		for (int i = 0; i < contactedExitPoints.Count; i++)
		{
			WalkGraphForDecoration(contactedExitPoints[i].ContactedEnterPoint,
			                       contactedExitPoints[i].UpdateDecorationDistance(whereAreWe));
		}
	}
	
	/// <summary>
	/// Shifts 1 by the layer index, so layer 8 gives 256.
	/// </summary>
	public static int MakeLayerMask(string layerName)
	{
		return 1 << LayerMask.NameToLayer(layerName);
	}
	
	/// <summary>
	/// Samples the piece every GameSystem.decorDistance from its start; at each step decors are tried in shuffled
	/// order and each lane rolls against the decor's probability.
	/// </summary>
	static void RandomDecorateNode(GraphNode mainNode, float whereAreWe)
	{
		// Constraints gathered for this node only. A successful placement adds constraints that
		// can veto later placements on the same node.
		var restrictions = new List<LaneConstraint>();
		
		float lengthToDecorate = mainNode.GetLocalLength();
		
		float decorationIntervalLength = GameSystem.decorDistance;
		
		float distanceToBeginPoint = 0;
		
		// A node 25 long with decorDistance 10 is sampled at 0, 10 and 20.
		while (distanceToBeginPoint < lengthToDecorate)
		{
			int[] decorationMix = UnityExtensions.Mix(GameSystem.Decors.Count);
			
			foreach (int decorationMixID in decorationMix)
			{
				var theDecor = GameSystem.Decors[decorationMixID];
				
				if (theDecor.AvailableGraphSpaces.Contains(mainNode.NameSpace))
				{
					// Both ends of the window are inclusive. A decor with minimum 5 and available
					// distance 10 fits samples from 5 to 15.
					if (theDecor.MinimumDistanceToBeginPoint <= distanceToBeginPoint
					    && theDecor.MinimumDistanceToBeginPoint + theDecor.AvailableDistance >= distanceToBeginPoint)
					{
						foreach (var lane in GameSystem.Lanes)
						{
							// The integer overload returns 0 to 99. With InitialProbability 30,
							// rolls 0 to 30 pass, 31 of the 100 values.
							float decorationProbability = UnityEngine.Random.Range(0, 100);
							
							if (theDecor.IsAvailableLane(lane) && decorationProbability <= theDecor.InitialProbability)
							{
								bool applyDecoration = true;
								
								foreach (var restriction in restrictions)
								{
									if (restriction.IsRestricted(theDecor, distanceToBeginPoint, lane))
									{
										applyDecoration = false;
										break;
									}
								}
								
								if (applyDecoration)
								{
									// The sample distance is passed negated to place the decor
									// along the node under DecorRoot.
									theDecor.AddToSystem(lane, -distanceToBeginPoint, mainNode.DecorRoot.transform);
									theDecor.AddSuccessConstraints(distanceToBeginPoint, lane, restrictions);
								}
							}
						}
					}
				}
			}
			
			distanceToBeginPoint += decorationIntervalLength;
		}
	}
	
	public static void DecorateNode(GraphNode mainNode, float whereAreWe)
	{
		if (GameSystem.AllowDecoration && mainNode.IsDecoratable)
		{
			if (PredefinedDecorationTemplates.Count > 0)
			{
				// The front template list is taken and removed even if it is empty, so each call
				// consumes one entry.
				var topDecorationTemplates = PredefinedDecorationTemplates[0];
				PredefinedDecorationTemplates.RemoveAt(0);
				
				for (int i = 0; i < topDecorationTemplates.Count; i++)
				{
					topDecorationTemplates[i].AddToSystem(mainNode.DecorRoot.transform);
				}
			}
			else
			{
				RandomDecorateNode(mainNode, whereAreWe);
			}
		}
	}
	
	/// <summary>
	/// Creates a new, untracked object drawing a 0.5-wide line between the two world points.
	/// </summary>
	public static void CreateLineRenderer(Vector3 v1, Vector3 v2)
	{
		var centerObject = new GameObject();
		
		centerObject.AddComponent<MeshRenderer>();
		
		var lr = centerObject.AddComponent<LineRenderer>();
		lr.SetWidth(0.5f, 0.5f);
		lr.SetVertexCount(2);
		lr.SetPosition(0, v1);
		lr.SetPosition(1, v2);
	}
	
	public static void CleanUpActiveGraphNodes(GraphNode mainNode)
	{
		// Iterates backward so RemoveAt does not shift entries that have not been visited yet.
		for (int i = ActiveGraphNodes.Count - 1; i >= 0; i--)
		{
			if (ActiveGraphNodes[i].Target == null)
			{
				ActiveGraphNodes.RemoveAt(i);
			}
			else if (!ActiveGraphNodes[i].Target.GetComponent<GraphNode>().IsLinearRelativeOf(mainNode))
			{
				bool charIsOnCurrentNode = false;
				if (mainNode.EnterPoint.ContactedExitPoint != null && mainNode.EnterPoint.ContactedExitPoint.Node
				    == ActiveGraphNodes[i].Target.GetComponent<GraphNode>())
				{
					charIsOnCurrentNode = true;
				}
				
				if (!charIsOnCurrentNode)
				{
					PoolSystem.AddToPool(ActiveGraphNodes[i].Target);
					ActiveGraphNodes.RemoveAt(i);
				}
			}
		}
	}
	
	/// <summary>
	/// Cleanup runs first so freed nodes are back in the pool before extension requests new ones.
	/// </summary>
	public static void ExtendGraphNode(GraphNode mainNode)
	{
		CleanUpActiveGraphNodes(mainNode);
		
		mainNode.ExtendGraph(GameSystem.ExtentionMax, ActiveGraphNodes);
		
		// Starts at the node behind the forward exit with distance 0, which relies on extension
		// having connected that exit.
		WalkGraphForDecoration(mainNode.ExitPointF.ContactedEnterPoint, 0);
	}
	
	public static GameObject CreateGraphRootNode()
	{
		// Decoration is switched off so the DecorateNode call below leaves the root bare. It is
		// then restored from the forced setting.
		GameSystem.AllowDecoration = false;
		
		var newObject = PoolSystem.NeedObject(GameSystem.ActiveSpace.MakeMainNodeName());
		
		newObject.transform.position = Vector3.zero;
		
		ActiveGraphNodes.Add(new WeakReference<GameObject>(newObject));
		
		DecorateNode(newObject.GetComponent<GraphNode>(), 0);
		
		GameSystem.AllowDecoration = GameSystem.AllowDecorationForce;

        GameSystem.CharacterNode.OnEnterToNode(newObject.GetComponent<GraphNode>());

		return newObject;
	}
}

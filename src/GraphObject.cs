/*
 * A pooled graph part that finds its owning GraphNode on its transform's GrandParent and caches it
 * on first access.
 */
using UnityEngine;

public abstract class GraphObject : PoolObject
{	
	private GraphNode node;
	
	protected GraphObject()
	{
	}
	
	protected virtual GraphNode GetNode()
	{
		return transform.GrandParent().GetComponent<GraphNode>();
	}
	
	public GraphNode Node
	{
		get
		{
            if (this.node == null)
            {
                this.node = GetNode();
            }
            return this.node;
		}
	}
}

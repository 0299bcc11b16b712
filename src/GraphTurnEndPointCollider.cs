/*
 * Child trigger that forwards its collisions to the GraphTurnEndPoint on its parent. It finds that
 * end point on first access, caches it, and reports the end point's node as its own.
 */
using UnityEngine;

public class GraphTurnEndPointCollider : GraphObject
{

    private GraphTurnEndPoint endPoint = null;

    public GraphTurnEndPoint EndPoint
    {
        get
        {
            if(endPoint==null)
            {endPoint = transform.parent.GetComponent<GraphTurnEndPoint>();}
            return endPoint;
        }
    }

    protected override GraphNode GetNode()
    {
        return EndPoint.Node;
    }

    protected override void DoPrepareForReUse()
    {
    }

    protected override void DoPrepareForPool()
    {
    }

	public void OnTriggerEnter(Collider other)
	{
        EndPoint.OnTriggerEnter(other);
	}
}

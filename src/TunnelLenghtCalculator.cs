/*
 * On start, logs for each exit point of the attached GraphNode its straight-line local and world
 * distance from the node's enter point, labelled with the object name and the exit name.
 */
using UnityEngine;
using System.Collections.Generic;

public class TunnelLenghtCalculator : MonoBehaviour
{
	public TunnelLenghtCalculator ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		GraphNode graphNode = GetComponent<GraphNode>();
		foreach(GraphExitPoint point in graphNode.GetExitPoints())
		{
			string log= name +"_"+point.name;
			// The local distance compares localPosition values, so it matches the world distance
			// only when both points share a parent with no scaling.
			log+=" : LocalDistance = " + point.transform.localPosition.DistanceTo(graphNode.EnterPoint.transform.localPosition);
			log+=" : WorldDistance = " + point.transform.position.DistanceTo(graphNode.EnterPoint.transform.position);
			Debug.Log(log);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}

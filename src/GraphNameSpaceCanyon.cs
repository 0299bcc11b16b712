/*
 * A name space called Canyon that keeps the base class's direction rolls.
 */
using UnityEngine;

public class GraphNameSpaceCanyon : GraphNameSpace
{
	public GraphNameSpaceCanyon(int minLifeTime, int maxLifeTime) : base("Canyon", minLifeTime, maxLifeTime)
	{
	}
}

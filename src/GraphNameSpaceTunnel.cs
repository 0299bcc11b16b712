/*
 * A name space called Tunnel whose groups are always forward only, skipping the queue and the
 * rolls.
 */
using UnityEngine;

public class GraphNameSpaceTunnel : GraphNameSpace
{
	public GraphNameSpaceTunnel(int minLifeTime, int maxLifeTime) : base("Tunnel", minLifeTime, maxLifeTime)
	{
	}
	
	public override DirectionGroup NeedDirectionGroup()
	{
		return new DirectionGroup(false, true, false);
	}
}

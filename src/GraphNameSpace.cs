/*
 * A named region of the graph that picks which node prefabs come next. NeedDirectionGroup first
 * drains a shared queue of preset groups. Otherwise it rolls left, right and forward against
 * chances shared by every name space. Each success lowers its own chance and each miss raises it.
 * MakeNodeName turns a group into a prefab name of the form "GraphNodePrefab" plus three direction
 * letters plus the space name. GraphNode.NameSpace reads the space name back from that format.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class GraphNameSpace
{
	public GraphNameSpace(string name, int minLifeTime, int maxLifeTime)
	{
		this.Name = name;
		this.MinLifeTime = minLifeTime;
		this.MaxLifeTime = maxLifeTime;
	}

    public int MinLifeTime { get; set; }
    public int MaxLifeTime { get; set; }

    public string Name { get; protected set; }

    /// <summary>
    /// Example: RightChance 30 and a roll of 12 sets Right and drops the chance to Max(1, -40) = 1.
    /// A miss adds 20 instead.
    /// </summary>
    public virtual DirectionGroup NeedDirectionGroup()
    {
        DirectionGroup result;
        if (DirectionGroupCache.Count > 0)
        {
            result = DirectionGroupCache[0];
            DirectionGroupCache.RemoveAt(0);
        }
        else
        {
            result = new DirectionGroup();
            result.Left = false;
            result.Forward = false;
            result.Right = false;

            float rand = UnityEngine.Random.Range(0, 100);
            if (RightChance > rand)
            {
                result.Right = true;
                RightChance = Mathf.Max(1, RightChance - 70);
            }
            else
            {
                RightChance += 20;
            }

            rand = UnityEngine.Random.Range(0, 100);
            if (LeftChance > rand)
            {
                result.Left = true;
                LeftChance = Mathf.Max(1, LeftChance - 70);
            }
            else
            {
                LeftChance += 20;
            }

            rand = UnityEngine.Random.Range(0, 100);
            // Forward is forced when neither side was chosen, so every rolled group has at least
            // one direction.
            if (ForwardChance > rand || (!result.Left && !result.Right))
            {
                result.Forward = true;
                // Unlike the side chances, this one is not clamped.
                ForwardChance -= 30;
            }
            else
            {
                ForwardChance += 40;
            }
        }

        return result;
    }

    #region name machine

    /// <summary>
    /// Static, so these chances carry over between name spaces and between calls.
    /// </summary>
    private static float RightChance = 30;
    private static float LeftChance = 30;
    private static float ForwardChance = 100;

    /// <summary>
    /// Preset groups queued here are used in order before any roll happens.
    /// </summary>
    public static List<DirectionGroup> DirectionGroupCache = new List<DirectionGroup>();

    public string MakeMainNodeName()
    {
        return MakeNodeName(new DirectionGroup(false, true, false));
    }

    public string MakeNodeName()
    {
        return MakeNodeName(NeedDirectionGroup());
    }

    public string MakeNodeName(DirectionGroup directionGroup)
    {
        // Left, forward and right set give "GraphNodePrefabLFR" followed by the space name, with N
        // marking each absent direction.
        string name = "GraphNodePrefab";

        if (directionGroup.Left)
        {
            name += "L";
        }
        else
        {
            name += "N";
        }

        if (directionGroup.Forward)
        {
            name += "F";
        }
        else
        {
            name += "N";
        }

        if (directionGroup.Right)
        {
            name += "R";
        }
        else
        {
            name += "N";
        }

        name += this.Name;

        return name;
    }

    public static string MakeGateNodeName(string fromGraphNameSpace, string targetGraphNameSpace)
    {
        // Only the source space picks the gate prefab: "Tunnel" gets the tunnel gate and any other
        // value the canyon gate.
        if (fromGraphNameSpace == "Tunnel")
        {
            return "GraphNodePrefabNFNTunnelGate";
        }
        else if (fromGraphNameSpace == "Canyon")
        {
            return "GraphNodePrefabNFNCanyonGate";
        }
        else
        {
            return "GraphNodePrefabNFNCanyonGate";
        }
    }

    #endregion
}

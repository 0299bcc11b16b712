/*
 * The base class for pooled track pieces. It finds its enter point, middle point, exit points and
 * decor root among its children on first use and caches them. Nodes link through exit points that
 * hold the enter point of the next node. Parent and IsLinearRelativeOf walk those links backward,
 * and cleanup uses them to keep the active chain. Subclasses decide whether a node takes
 * decoration and how it extends the graph. The name space is cut from the prefab name, which
 * assumes the naming format built by GraphNameSpace.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public abstract class GraphNode : MainPoolObject
{
	public int NodeDistanceToRoot;
	public int NodeDistanceToNameSpaceRoot;
	/// <summary>
	/// When set, GraphMainNode asks to switch the active space and spawns a gate from this node.
	/// </summary>
	public bool IsNameSpaceChanger;

	/// <summary>
	/// Filled by the lazy properties below and kept for the life of the component, including across
	/// pooling.
	/// </summary>
	private GraphEnterPoint enterPoint;
	private GraphMiddlePoint middlePoint;
	private List<GraphExitPoint> exitPoints;
	private GraphExitPoint exitPointF;
	private GraphDecorRoot decorRoot;
	private List<GraphPathObject> graphPathObjects;

	protected GraphNode()
	{
	}

    #region abstract

    public abstract bool IsDecoratable { get; }

    public abstract void ExtendGraph(int depth, List<WeakReference<GameObject>> createdObjectContainer);

    /// <summary>
    /// By default the length runs from the enter point to the first exit found among the children.
    /// </summary>
    public virtual float GetWorldLength()
    {
        return EnterPoint.transform.position
            .DistanceTo(ExitPoints[0].transform.position);
    }

    public virtual float GetLocalLength()
    {
        return EnterPoint.transform.localPosition
            .DistanceTo(ExitPoints[0].transform.localPosition);
    }
    #endregion

	#region name machine

	public string NameSpace
	{
		// Skips the 15-character "GraphNodePrefab" and the three direction letters.
		// "GraphNodePrefabNFNTunnel" gives "Tunnel".
		get { return PrefabName.Substring(18); }
	}

	#endregion

	#region Decor control functions

	/// <summary>
	/// Starts every decor behaviour under this node that is not already acting.
	/// </summary>
	public void BeginActDecors()
	{
		var decorBehaviours = GetComponentsInChildren<DecorBehaviour>();
		foreach (var decor in decorBehaviours)
		{
			if (!decor.IsActing)
			{
				decor.IsActing = true;
			}
		}
	}

	#endregion

	public List<T> FindDecors<T>() where T : MonoBehaviour
	{
		List<T> decors;

		// A node without a decor root yields an empty list rather than null.
		if (DecorRoot != null)
		{
			decors = new List<T>(DecorRoot.transform.GetComponentsInChildren<T>());
		}
		else
		{
			decors = new List<T>();
		}

		return decors;
	}

	public GraphExitPoint GetExitPointByName(string exitPointName)
	{
		GraphExitPoint result = null;
		foreach (GraphExitPoint exitPoint in this.ExitPoints)
		{
			if (exitPoint.name == exitPointName)
			{
				result = exitPoint;
				break;
			}
		}
		return result;
	}

	#region MainPoolObject overrides

	protected override void DoPrepareForReUse()
	{
	}

	protected override void DoPrepareForPool()
	{
        // A pooled node is moved 500 units up, which takes it away from the active track.
        this.transform.position += new Vector3(0, 500, 0);
	}

	#endregion

	/// <summary>
	/// The node owning the exit that connects to this node's enter point, or null for a root or an
	/// unlinked node.
	/// </summary>
	public GameObject Parent
	{
		get
		{
			GameObject result = null;
			if (EnterPoint.ContactedExitPoint != null)
			{
				result = EnterPoint.ContactedExitPoint.Node.gameObject;
			}

			return result;
		}
	}
	
	public GraphEnterPoint EnterPoint
	{
		get
		{
			if (this.enterPoint == null)
			{
				this.enterPoint = GetComponentInChildren<GraphEnterPoint>();
			}
			return this.enterPoint;
		}
	}

	public GraphMiddlePoint MiddlePoint
	{
		get
		{
            if (this.middlePoint == null)
            {
                this.middlePoint = GetComponentInChildren<GraphMiddlePoint>();
            }
            return this.middlePoint;
		}
	}

	/// <summary>
	/// Protected and cached. GetExitPoints hands callers a copy, so the cached list cannot be
	/// altered from outside.
	/// </summary>
	protected List<GraphExitPoint> ExitPoints
	{
		get
		{
			if (this.exitPoints == null)
			{
				GraphExitPoint[] exitPoints = this.GetComponentsInChildren<GraphExitPoint>();
				this.exitPoints = new List<GraphExitPoint>(exitPoints);
			}
			return this.exitPoints;
		}
	}

	public GraphExitPoint ExitPointF
	{
		get
		{
			// If no exit has this name, the lookup repeats on every access because the field stays
			// null.
			if (this.exitPointF == null)
			{
				this.exitPointF = GetExitPointByName("ExitPointF");
			}
			return this.exitPointF;
		}
	}

	public GraphDecorRoot DecorRoot
	{
		get
		{
            if (this.decorRoot == null)
            {
                this.decorRoot = GetComponentInChildren<GraphDecorRoot>();
            }
            return this.decorRoot;
		}
	}

	protected List<GraphPathObject> GraphPathObjects
	{
		get
		{
			if (this.graphPathObjects == null)
			{
				GraphPathObject[] graphPathObjects = this.GetComponentsInChildren<GraphPathObject>();
				this.graphPathObjects = new List<GraphPathObject>(graphPathObjects);
			}
			return this.graphPathObjects;
		}
	}

	public GraphPathObject GetGraphPathObjectByName(string graphObjectName)
	{
		GraphPathObject result = null;
		foreach (GraphPathObject graphPathObject in this.GraphPathObjects)
		{
			if (graphPathObject.name == graphObjectName)
			{
				result = graphPathObject;
				break;
			}
		}
		return result;
	}

	public List<GraphExitPoint> GetExitPoints()
	{
		return new List<GraphExitPoint>(this.ExitPoints);
	}
	
	public int ExitCount
	{
		get { return this.ExitPoints.Count; }
	}

	public List<GraphExitPoint> GetContactedExitPoints()
	{
		var result = new List<GraphExitPoint>();
		foreach (var exitPoint in ExitPoints)
		{
			if (exitPoint.ContactedEnterPoint != null)
			{
				result.Add(exitPoint);
			}
		}
		return result;
	}

	public List<GraphExitPoint> GetNotContactedExitPoints()
	{
		var result = new List<GraphExitPoint>();
		foreach (var exitPoint in ExitPoints)
		{
			if (exitPoint.ContactedEnterPoint == null)
			{
				result.Add(exitPoint);
			}
		}
		return result;
	}

	/// <summary>
	/// True when node is this node or any node reached by following Parent links. The walk ends at
	/// a node with no parent.
	/// </summary>
	public bool IsLinearRelativeOf(GraphNode node)
	{
		bool result = false;
		GraphNode currentNode = this;
		while (currentNode != null)
		{
			if (currentNode == node)
			{
				result = true;
				break;
			}

			if (currentNode.Parent == null)
			{
				currentNode = null;
			}
			else
			{
				currentNode = currentNode.Parent.GetComponent<GraphNode>();
			}
		}
		return result;
	}

	public GraphExitPoint RandomExit()
	{
		// Every exit is equally likely because the integer Range excludes its upper bound.
		return this.ExitPoints[UnityEngine.Random.Range(0, this.ExitPoints.Count)];
	}
}

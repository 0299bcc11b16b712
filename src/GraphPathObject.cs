/*
 * A path object whose successors are set as object names in the inspector. On first access the
 * names are resolved to sibling path objects within the same node, and the result is cached.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class GraphPathObject : GraphObject
{
	[SerializeField]
	private string[] nextGraphObjectNames;

    [SerializeField]
    private bool isChoiceObject;

	private List<GraphPathObject> nextGraphPathObjects;	
	
	protected GraphPathObject()
	{
	}

    public bool IsChoiceObject
    {
        get { return this.isChoiceObject; }
    }

	/// <summary>
	/// Resolved only once. A name with no match in the node adds a null entry, so the list has one
	/// entry per name in the same order.
	/// </summary>
	public List<GraphPathObject> NextGraphPathObjects
	{
		get
		{
			if (this.nextGraphPathObjects == null)
			{
				this.nextGraphPathObjects = new List<GraphPathObject>();
				foreach (string nextGraphObjectName in this.nextGraphObjectNames)
				{
					this.nextGraphPathObjects.Add(this.Node.GetGraphPathObjectByName(nextGraphObjectName));
				}
			}
			return this.nextGraphPathObjects;
		}
	}
}

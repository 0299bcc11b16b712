/*
 * Pooled decor object with an acting flag. Subclasses react through OnStartAct when the flag turns
 * on, and both pool transitions clear it.
 */
using UnityEngine;

public class DecorBehaviour : PoolObject
{
	#region Attributes

	bool isActing;

	#endregion
	
	#region Methods

	/// <summary>
	/// Walks up from this transform through its parents and returns the first GraphNode found, or
	/// null.
	/// </summary>
	protected GraphNode FindCurrentNode ()
	{
		GraphNode currentNode = null;
		
		for (Transform tr = transform; tr != null; tr = tr.parent)
		{
			currentNode = tr.GetComponent<GraphNode>();
			if (currentNode != null) {
				break;
			}
		}
		
		return currentNode;
	}
	
	protected virtual void OnStartAct ()
	{
		
	}

	#endregion

	#region Properties

	public bool IsActing
	{
		get 
		{ 
			return isActing; 
		}
		set 
		{
			// OnStartAct runs only on a change from false to true, so setting true twice calls it
			// once.
			if (isActing != value)
			{
				isActing = value;

				if (isActing)
				{
					OnStartAct ();
				}
			}
		}
	}

	#endregion

	#region Unity Callbacks

	protected override void DoPrepareForReUse ()
	{
		IsActing = false;
	}

	protected override void DoPrepareForPool ()
	{
		IsActing = false;
	}

	#endregion
}

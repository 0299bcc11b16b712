/*
 * Pools scene objects by prefab name. CreateObject instantiates through a cached PrefabPointer and
 * stamps main components with a new id and the name. AddToPool prepares every PoolObject in the
 * hierarchy and files the main ones as weak references. NeedObject resets and returns a filed
 * object, or creates one. Dead entries are dropped on lookup, and an object whose root has no
 * PoolObject is destroyed instead of pooled.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PoolSystem
{
	private static int LastInstanceId;

	private static Dictionary<string, PoolObjectList> Pool;

	private static Dictionary<string, PrefabPointer<GameObject>> PrefabPool;

	private sealed class PoolObjectList : List<WeakReferenceComponent<PoolObject>>
	{
		public string PrefabName { get; private set; }

		private GameObject prefab;

		public GameObject Prefab
		{
			get
			{
				// Loads the prefab from Resources on first access and caches it; a failed load
				// leaves null, and the load is retried on the next access.
				if(prefab == null)
				{
					prefab = Resources.Load(PrefabName) as GameObject;
				}
				return prefab;
			}
		}

		public PoolObjectList(string prefabName)
		{
			prefab = null; 
			PrefabName = prefabName;
		}
	}

	static PoolSystem()
	{
		Pool = new Dictionary<string, PoolObjectList>();
		PrefabPool = new Dictionary<string, PrefabPointer<GameObject>>();
	}

	/// <summary>
	/// One PrefabPointer is created per name and reused for every later CreateObject.
	/// </summary>
	private static PrefabPointer<GameObject> NeedPrefabPointer(string prefabName)
	{
		PrefabPointer<GameObject> prefab;
		if(!PrefabPool.TryGetValue(prefabName, out prefab))
		{
			prefab = new PrefabPointer<GameObject>(prefabName);
			PrefabPool.Add(prefab.Name, prefab);
		}
		return prefab;
	}

	public static bool Contains(List<WeakReferenceComponent<PoolObject>> list, PoolObject poolObject)
	{
		bool contains = false;
		for(int i = 0; i < list.Count; i++)
		{
			if(list[i].Target == poolObject)
			{
				contains = true;
				break;
			}
		}
		return contains;
	}

	public static List<WeakReferenceComponent<PoolObject>> PrepareForPool(GameObject poolObject)
	{
		List<WeakReferenceComponent<PoolObject>> mainPoolObjectList = new List<WeakReferenceComponent<PoolObject>>();
		// GetComponentsInChildren includes the root's own components and, called without
		// arguments, skips inactive children. Every found component is prepared, but only the main
		// ones are returned.
		PoolObject[] poolComponents = poolObject.GetComponentsInChildren<PoolObject>();
		foreach(var poolComponent in poolComponents)
		{
			poolComponent.PrepareForPool();
			if(poolComponent.IsMain)
			{
				mainPoolObjectList.Add(new WeakReferenceComponent<PoolObject>(poolComponent));
			}
		}
        return mainPoolObjectList;
	}

	public static void PrepareForReUse(GameObject poolObject)
	{
		PoolObject[] poolComponents = poolObject.GetComponentsInChildren<PoolObject>();
		foreach(var poolComponent in poolComponents)
		{
			poolComponent.PrepareForReUse();
		}
	}

	public static void AddToPool(GameObject poolObject)
	{
		if (poolObject != null)
		{
			// Only the root is checked for a PoolObject; without one, the whole object is
			// destroyed.
			PoolObject thePoolObject = poolObject.GetComponent<PoolObject>();
			if(thePoolObject != null)
			{
				List<WeakReferenceComponent<PoolObject>> mainReferences = PrepareForPool(poolObject);
				foreach(var mainReference in mainReferences)
				{
					PoolObject mainPoolObject = mainReference.Target;
					if(mainPoolObject != null)
					{
						if (mainPoolObject.PrefabName == null)
						{
							Debug.Log("Name: " + mainPoolObject.name);
							continue;
						}
						PoolObjectList poolList;
						// Main objects are filed by their PrefabName, which only CreateObject
						// sets (one without it is left where it is); the duplicate check prevents
						// adding an object twice.
						if(!Pool.TryGetValue(mainPoolObject.PrefabName, out poolList))
						{
							poolList = new PoolObjectList(mainPoolObject.PrefabName);
							Pool.Add(poolList.PrefabName, poolList);
						}
						if(!Contains(poolList, mainPoolObject))
						{
							poolList.Add(new WeakReferenceComponent<PoolObject>(mainPoolObject));
						}
					}
				}
			}
			else
			{
				GameObject.Destroy(poolObject);
			}
		}
	}

	public static void CleanUp<T>(List<WeakReferenceComponent<T>> list) where T : Component
	{
		// Walks backwards so that RemoveAt does not shift entries still waiting to be checked.
		for(int i = list.Count - 1; i >= 0; i--)
		{
			if(list[i].Target == null)
			{
				list.RemoveAt(i);
			}
		}
	}

	public static GameObject CreateObject(string prefabName)
	{
		GameObject newObject = NeedPrefabPointer(prefabName).CreateInstance();
		if(newObject != null)
		{
			var components = newObject.GetComponents<PoolObject>();
			foreach (var component in components)
			{
				if(component.IsMain)
				{
					// Ids start at 1 and increase across all prefabs; only components on the root
					// are stamped, not those on children.
					component.TheInstanceId = ++LastInstanceId;
					component.PrefabName = prefabName;
				}
			}
		}

		return newObject;
	}

	public static GameObject NeedObject(string prefabName)
	{
		GameObject theObject = null;
		PoolObjectList poolList;
		// Takes the oldest filed entry. For example, [dead, A] is cleaned to [A], then A is reset
		// and removed, leaving the list empty. A newly created object is also reset, so callers
		// get the same state either way; null is returned only when creation fails.
		if (Pool.TryGetValue(prefabName, out poolList))
		{
			CleanUp(poolList);
			if(poolList.Count > 0)
			{
				var thePoolObject = poolList[0].Target;
				PrepareForReUse(thePoolObject.gameObject);
				poolList.RemoveAt(0);
				theObject = thePoolObject.gameObject;
			}
		}
		if (theObject == null)
		{
			theObject = CreateObject(prefabName);
			if (theObject != null)
			{
				PrepareForReUse(theObject);
			}
		}

		return theObject;
	}
}

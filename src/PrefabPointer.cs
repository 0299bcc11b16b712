/*
 * Holds a resource name and loads the asset lazily with Resources.Load, either on first access or
 * through ForceLoad, then caches it. A null name becomes empty. While loading fails, each access
 * tries again, and CreateInstance returns null.
 */
using UnityEngine;

public class PrefabPointer<T> where T : Object
{
	public PrefabPointer (string name)
	{
		Name = name == null ? string.Empty : name;
		prefab = null;
	}
	
	public string Name { get ; protected set; }
	
	private T prefab;
	public T Prefab { 
		get {
			if (prefab == null) {
				prefab = Resources.Load (Name) as T;
			} 
			return prefab;
		} 
	}
	
	
	public T CreateInstance ()
	{
		T instance = null;
		if (Prefab != null) {
			instance = Object.Instantiate (Prefab) as T;
		}		
		return instance;
	}
	
	public void ForceLoad ()
	{
		if (prefab == null) {
			prefab = Resources.Load (Name) as T;
		} 
	}
	
	public Object GetPrefab ()
	{
		return Prefab;
	}
}

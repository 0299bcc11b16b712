/*
 * A typed wrapper around System.WeakReference, so holding it does not keep the target alive. The
 * component version also treats a component whose game object compares equal to null as gone.
 */
using System;
using UnityEngine;

public class WeakReference<T>
{
	public WeakReference (T target)
	{
		weakReference = new System.WeakReference (target);
	}
	
	private System.WeakReference weakReference;
	
	protected virtual T GetTarget ()
	{
		// A collected target reads as null here for reference types.
		return (T)weakReference.Target;
	}
	
	public T Target { 
		get {
			return GetTarget ();
		} 
		set {
			weakReference.Target = value;
		}
	}
}


public class WeakReferenceComponent<T> : WeakReference<T> where T : Component
{
	public WeakReferenceComponent (T target) : base (target)
	{}
	
	protected override T GetTarget ()
	{
		T result = base.GetTarget ();
		// Both checks use UnityEngine.Object equality, under which destroyed objects compare equal
		// to null.
		if (result != null && result.gameObject == null) {
			result = null;
		}
		return result;
	}
}

/*
 * Static extension helpers used across the game, some of which build on each other:
 * WorldDistanceTo calls DistanceTo, and Pause and Resume go through CurrentState. The sorting
 * helpers sort lists in place with List.Sort, which is not stable, so items with equal keys may
 * come out in any order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class UnityExtensions
{
	
	public static int[] Mix (this int value)
	{
		// Returns a random permutation of 0 to value-1 by drawing without replacement, so 3 might
		// give {2,0,1}. A value of 0 gives an empty array.
		int[] output = new int[value];
		List<int> fromList = new List<int> ();
		for (int i = 0; i < value; i++) {
			fromList.Add (i);
		}
		for (int i = 0; i < value; i++) {
			// The integer Range leaves out its upper bound, so index is always a valid position in
			// the shrinking list.
			int index = UnityEngine.Random.Range (0, fromList.Count);
			output [i] = fromList [index];
			fromList.RemoveAt (index);
		}
		return output;
	}
	
	public static float Abs (this float value)
	{
		return Mathf.Abs (value);
	}

	public static bool IsPassedPoint (this Transform t, Vector3 worldPosition, float distanceOfset)
	{
		// Moves the point forward by distanceOfset and then tests whether it is still behind: with
		// an offset of 0.2, a point 0.1 behind has not passed and a point 0.3 behind has.
		return Vector3.Dot (t.forward, worldPosition - t.position + distanceOfset * t.forward) < 0;
	}

	public static void ZOrderSort (this List<Engel> engelList)
	{
		// Ascending order, so the lowest ZOrder comes first.
		engelList.Sort (delegate(Engel e1, Engel e2) {
			return e1.ZOrder.CompareTo (e2.ZOrder);
		});
	}

	public static void DistanceSorter<T> (this List<T> mbList, Vector3 basePosition) where T : Component
	{
		// Both distances are computed again on every comparison, and the nearest item comes first.
		mbList.Sort (delegate(T e1, T e2) {
			return 
			(basePosition - e1.transform.position).magnitude.CompareTo 
			(
				(basePosition - e2.transform.position).magnitude
			);
		});
	}
	
	public static void DistanceSorter (this List<Vector3> list, Vector3 basePosition)
	{
		list.Sort (delegate(Vector3 e1, Vector3 e2) {
			return 
			(basePosition - e1).magnitude.CompareTo 
			(
				(basePosition - e2).magnitude
			);
		});
	}

	public static AnimationState CurrentState (this Animation animation)
	{
		AnimationState output = null;
		// Returns the state of the default clip, animation.clip, and returns null when there is
		// none.
		if (animation.clip != null) {
			output = animation [animation.clip.name];
		}
		return output;
	}
	
	public static List<Transform> GetChildren (this Transform transform)
	{
		List<Transform> result = new List<Transform> ();
		for (int i = 0; i < transform.childCount; i++) {
			result.Add (transform.GetChild (i));	
		}
		return result;
	}
	
	public static List<WeakReferenceComponent<Transform>> GetChildrenWeakReference (this Transform transform)
	{
		List<WeakReferenceComponent<Transform>> result = new List<WeakReferenceComponent<Transform>> ();
		for (int i = 0; i < transform.childCount; i++) {
			result.Add (new WeakReferenceComponent<Transform> (transform.GetChild (i)));	
		}
		return result;
	}
	
	public static bool Pause (this Animation animation)
	{
		// A null animation or a missing default clip returns false and changes nothing; otherwise
		// speed 0 freezes the state.
		AnimationState state = animation == null ? null : animation.CurrentState ();
		bool response = state != null;
		if (response) {
			state.speed = 0;
		}
		return response;
	}
	
	public static bool Resume (this Animation animation)
	{
		AnimationState state = animation == null ? null : animation.CurrentState ();
		bool response = state != null;
		if (response) {
			// Speed goes back to 1, not to whatever speed it had before.
			state.speed = 1;
		}
		return response;
	}
	
	public static float DistanceTo (this Vector3 v, Vector3 to)
	{
		return Vector3.Distance (v, to);
	}
	
	public static Vector3 WithX (this Vector3 v, float x)
	{
		return new Vector3 (x, v.y, v.z);
	}
	
	public static Vector3 WithY (this Vector3 v, float y)
	{
		return new Vector3 (v.x, y, v.z);
	}
	
	public static Vector3 WithY (this Vector3 v, Vector3 yProvider)
	{
		return new Vector3 (v.x, yProvider.y, v.z);
	}
	
	public static Vector3 WorldProjectPointToLine (this Vector3 v, Vector3 p, Vector3 f)
	{
		// Projects v onto the line through p with direction f, and f has to be unit length: v
		// (3,4,0), p at the origin and f (1,0,0) give (3,0,0).
		return p + Vector3.Dot (v - p, f) * f;
	}
	
	public static float WorldDistanceTo (this Transform t, Transform to)
	{
		return DistanceTo (t.position, to.position);
	}
	
	public static float WorldDistanceTo (this Transform t, Vector3 to)
	{
		return DistanceTo (t.position, to);
	}
	
	public static Transform GrandParent (this Transform transform)
	{
		// Throws when the transform has no parent, and returns null when the parent is a root.
		return transform.parent.parent;	
	}
	
	public static Vector2 AsGamePlaneVector (this Vector3 v)
	{
		// Drops Y and maps world X and Z to 2D X and Y; the overload below maps back with Y set to
		// 0.
		return new Vector2 (v.x, v.z);
	}
	
	public static Vector3 AsGamePlaneVector (this Vector2 v)
	{
		return new Vector3 (v.x, 0, v.y);
	}
	
	public static Vector2 Size (this Texture2D texture)
	{
		return new Vector2 (texture.width, texture.height);
	}
}

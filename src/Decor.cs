/*
 * Describes one type of placeable decoration. The constructor stores its placement limits,
 * probability settings, allowed lanes and graph spaces, and it loads the prefab eagerly.
 * AddToSystem takes an instance from the pool by prefab name and places it under a parent, at the
 * lane's X plus the offsets, so the prefab name has to match a pool entry. AddSuccessConstraints
 * turns each SuccessLaneConstraint into a LaneConstraint for the lane and position where this
 * decor was placed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Decor
{
	protected List<Lane> availableLanes;
	
	public Decor (int decorId, 
		string prefabName, 
		float xOfset,
		float yOfset,
		float minimumDistanceToBeginPoint,
		float availableDistance,
		int[] availableLaneIds,
		float initialProbability,
		float successProbabilityDelta,
		float failureProbabilityDelta,
		bool resetRotationAtInstantiation,
		string[] availableGraphSpaces)
	{
		AvailableGraphSpaces = new List<string>(availableGraphSpaces);
		DecorId = decorId;
		MinimumDistanceToBeginPoint = minimumDistanceToBeginPoint;
		AvailableDistance = availableDistance;
		Prefab = new PrefabPointer<GameObject> (prefabName);
		// Loads the prefab now, so the first read of Prefab.Prefab does not have to call
		// Resources.Load.
		Prefab.ForceLoad ();
		XOfset = xOfset;
		YOfset = yOfset;

		availableLanes = new List<Lane> ();
		// Lane ids are turned into Lane objects once, here, and IsAvailableLane later compares
		// against these objects.
		foreach (int id in availableLaneIds) {
			availableLanes.Add (GameSystem.GetLaneById (id));	
		}
		InitialProbability = initialProbability;
		SuccessProbabilityDelta = successProbabilityDelta;
		FailureProbabilityDelta = failureProbabilityDelta;
		ResetRotationAtInstantiation = resetRotationAtInstantiation;
	}

	public PrefabPointer<GameObject> Prefab { get; protected set;}
	public bool ResetRotationAtInstantiation { get; protected set;}
	
	public List<string> AvailableGraphSpaces {get; protected set;}
	
	public GameObject NewInstance ()
	{
		return PoolSystem.NeedObject (Prefab.Name);
	}
	
	public GameObject AddToSystem (Lane lane, float z, Transform parent)
	{
		GameObject instance = NewInstance ();
		// When the pool hands back null, nothing is positioned and the caller receives null.
		if (instance != null) {
			instance.transform.parent = parent;
			// X is the lane's X plus XOfset, and Y is only YOfset; for lane X 2 and XOfset 0.5 the
			// local X is 2.5.
			instance.transform.localPosition = new Vector3 (lane.X + XOfset, YOfset, z);	
			if (ResetRotationAtInstantiation) {
				instance.transform.localEulerAngles = Vector3.zero;
			}
		}
		return instance;
	}
	
	public float YOfset { get; protected set; }

	public float XOfset { get; protected set;}

	public float MinimumDistanceToBeginPoint { get; protected set; }

	public float AvailableDistance { get; protected set; }
	
	public int DecorId { get; protected set; }
	
	public float InitialProbability {get; protected set;}
	
	public float SuccessProbabilityDelta {get; protected set;}
	
	public float FailureProbabilityDelta {get; protected set;}
	
	public bool IsAvailableLane (Lane lane)
	{
		return availableLanes.Contains (lane);
	}
	
	public List<SuccessLaneConstraint> SuccessConstraints {get; set;}
	
	public void AddSuccessConstraints (float addedPosition, Lane addedLane, List<LaneConstraint> targetList)
	{
		// SuccessConstraints is set from outside and may stay null, in which case targetList is
		// left unchanged.
		if (SuccessConstraints != null) {
			for (int i = 0; i < SuccessConstraints.Count; i++) {
				targetList.Add (SuccessConstraints [i].MakeLaneConstraint (addedLane, this, addedPosition));
			}
		}
	}
}

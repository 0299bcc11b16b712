/*
 * Takes over the character while it turns at a graph exit point. Graph follower events start a
 * turn when the next target is an exit point with a turn path. The character is then driven first
 * along an approach path to the arc's start and then along the arc. Afterwards it is reattached to
 * the follower and control returns to the sub-transform controller. A non-null ActivePath marks
 * the turn, and meanwhile the camera is eased toward the character.
 */
using UnityEngine;

public class TurnController : Controller
{
	#region Attributes

	Vector3 localPosition;

	ArcPath TurnPath;

	PlaneApproachPath ApproachPath;

	Path ActivePath;

	#endregion

	#region Constructors

	public TurnController (CharacterNode character) : base (character)
	{
		GraphFollower.Instance.TargetChanged += new GraphFollower.TargetPathObjectChangedHandler (graphFollower_TargetChanged);
		GraphFollower.Instance.PathObjectAdded += new GraphFollower.PathObjectAddedHandler (graphFollower_PathObjectAdded);

		TurnPath = null;
		ApproachPath = new PlaneApproachPath ();
		ActivePath = null;

		// Saves the starting local offset under the parent so EndTurn can restore it.
		localPosition = transform.localPosition;
	}

	#endregion

	#region Methods

	private void graphFollower_PathObjectAdded (GraphFollower sender)
	{
		if (!IsInTurnRegion)
		{
			GraphFollower.PathObject pathObject = sender.NextTarget;
			if (pathObject != null
			    && pathObject.GraphObject is GraphExitPoint)
			{
				TryStartTurn (pathObject.GraphObject as GraphExitPoint, sender);
			}
		}
	}

	private void TryStartTurn (GraphExitPoint exitPoint, GraphFollower graphFollower)
	{
		TurnPath = exitPoint.LocalTurnPath;
		if (TurnPath != null)
		{
			// Zeroes arc progress before the approach path is built from the arc's begin point.
			TurnPath.Reset (null);

			TurnPath.BuildWorldApproachPath (ApproachPath, transform);

			ActivePath = ApproachPath;

			// Detaching from the parent keeps the parent's motion from adding to the world-space
			// moves.
			transform.parent = null;
			Character.ActiveController = this;
		}
	}

	/// <summary>
	/// Pushes the character forward by the time left after the arc, then reattaches it and restores
	/// the saved local offset, keeping the current x when KeepDistanceToPathDuringTurn is on.
	/// </summary>
	private void EndTurn (float deltaTime)
	{
		transform.position += transform.forward.normalized * GameSystem.Speed * deltaTime;
		ActivePath = null;

		transform.parent = GraphFollower.Instance.transform;
		if (!GameSystem.KeepDistanceToPathDuringTurn) {
			transform.localPosition = localPosition;
		} else {
			transform.localPosition = new Vector3(transform.localPosition.x, localPosition.y, localPosition.z);
		}
		transform.localEulerAngles = Vector3.zero;

		Character.ActiveController = Character.SubTransformController;
	}

	private void graphFollower_TargetChanged (GraphFollower sender, GraphFollower.PathObject oldPathObject)
	{
		if (!IsInTurnRegion)
		{
			graphFollower_PathObjectAdded (sender);
		}
	}

	protected override void OnLateUpdate (float deltaTime)
	{
		if (IsInTurnRegion)
		{
			Vector3 cameraDirection = (transform.position - Camera.mainCamera.transform.position).normalized;
			// Damps the vertical part of the look direction before the camera eases toward it.
			cameraDirection.y *= 0.4f;
			Camera.main.transform.forward = Vector3.Lerp (Camera.main.transform.forward, cameraDirection, deltaTime * 10f);
		}
	}

	protected override void OnUpdate (float deltaTime)
	{
		if (ActivePath != null)
		{
			// deltaTime is passed by ref, so after a path finishes it holds the time that path did
			// not use.
			ActivePath.WorldMove (transform, GameSystem.Speed, ref deltaTime);
			if (!ActivePath.Active)
			{
				if (ActivePath == ApproachPath)
				{
					ActivePath = TurnPath;
					if (TurnPath != null)
					{
						// Sets arc progress from the character's actual angle, so the arc starts
						// where the approach ended.
						TurnPath.Reset (transform);
					}
					// Spends the leftover time on the arc within the same frame.
					OnUpdate (deltaTime);
				}
				else
				{
					EndTurn (deltaTime);
				}
			}
		}
	}

	public override void DivergeDelta (float divergeDelta)
	{
		// We have TurnController under SubTransformController, do not set diverge delta to it
	}

	#endregion

	#region Properties

	public bool IsInTurnRegion
	{
		get
		{
			return ActivePath != null;
		}
	}

	#endregion
}

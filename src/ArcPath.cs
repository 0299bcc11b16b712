/*
 * Moves a transform along a circular arc built from three plane points, begin, corner and end. The
 * center is begin plus end minus corner, and the radius is the distance from begin to corner.
 * Build sets the geometry and zeroes progress, and Reset(t) can then project a transform onto the
 * arc. LocalMove and WorldMove each turn a speed into an angular velocity, advance NormalizedAngle
 * through Move, then place and orient the transform, returning whether the arc is still active.
 * NormalizedAngle counts from BeginAngle toward MaxAngle, and the sign of MaxAngle gives the turn
 * direction.
 */
using UnityEngine;

public class ArcPath : Path
{
	#region Attributes

	public const float TWOPI = 2 * Mathf.PI; // 6.2831855f
	public const float PI_SQUARE = 9.869605f;
	public const float TWO_PI_SQUARE = 19.73921f;

	#endregion

	#region Constructors

	public ArcPath ()
	{
	}

	#endregion

	#region Methods

	/// <summary>
	/// Wraps an angle into [0, 2π) by adding or subtracting 2π repeatedly, so -1 becomes about
	/// 5.283 and 7 becomes about 0.717.
	/// </summary>
	public float NormalizeAngle (float angleInRadians)
	{
		for (; angleInRadians < 0; angleInRadians += TWOPI);
		for (; angleInRadians >= TWOPI; angleInRadians -= TWOPI);
		return angleInRadians;
	}

	/// <summary>
	/// Advances NormalizedAngle by angularVelocity * remainingTime and clamps it at MaxAngle. At
	/// the clamp it deactivates the path and leaves the unused time in remainingTime; otherwise
	/// remainingTime becomes zero. For example, with angle 1.4, MaxAngle 1.5, velocity 2 and time
	/// 0.1, the step is 0.2, the overshoot 0.1, and 0.05 s is left.
	/// </summary>
	protected void Move (ref float remainingTime, float angularVelocity)
	{
		// Angular velocity times time, in radians.
		float angleStep = angularVelocity * remainingTime;

		if (Sign > 0)
		{
			if (NormalizedAngle + angleStep >= MaxAngle)
			{
				float difference = NormalizedAngle + angleStep - MaxAngle;
				remainingTime = difference / angularVelocity;
				NormalizedAngle = MaxAngle;
				Active = false;
			}
			else
			{
				remainingTime = 0f;
				NormalizedAngle += angleStep;
			}
		}
		else
		{
			// For negative turns angularVelocity is also negative, so subtracting angleStep moves
			// the angle towards the more negative MaxAngle.
			if (NormalizedAngle - angleStep <= MaxAngle)
			{
				// Overshoot past MaxAngle as a positive amount, since WorldSpeedToAngularVelocity
				// yields a non-negative velocity for a non-negative speed.
				float difference = -NormalizedAngle + angleStep + MaxAngle;
				remainingTime = difference / angularVelocity;
				NormalizedAngle = MaxAngle;
				Active = false;
			}
			else
			{
				remainingTime = 0f;
				NormalizedAngle -= angleStep;
			}
		}
	}

	protected Vector3 CalculateWorldPoint (ref float remainingTime, float y, float angularVelocity)
	{
		// The move happens first, so the returned point sits at the angle after the move.
		Move (ref remainingTime, angularVelocity);

		// Find the point
		return GetWorldPointAtAngle (BeginAngle + NormalizedAngle, y);
	}

	protected Vector3 CalculateLocalPoint (ref float remainingTime, float y, float angularVelocity)
	{
		Move (ref remainingTime, angularVelocity);

		// Find the point
		return GetLocalPointAtAngle (BeginAngle + NormalizedAngle, y);
	}

	public Vector3 WorldCenter (float y)
	{
		// Needs LocalToWorld to be set. Only the height is replaced by y after the transform.
		Vector3 center = LocalToWorld.localToWorldMatrix.MultiplyPoint3x4 (Center.AsGamePlaneVector ());
		center.y = y;
		return center;
	}

	/// <summary>
	/// Orients t toward the point a quarter turn further along the direction of travel, seen from
	/// the center, which is the arc's tangent. Returns false once MaxAngle is reached.
	/// </summary>
	public override bool LocalMove (Transform t, float worldSpeed, ref float remainingTime)
	{
		float angularVelocity = WorldSpeedToAngularVelocity (worldSpeed);

		t.localPosition = CalculateLocalPoint (ref remainingTime, t.transform.localPosition.y, angularVelocity);

		Vector3 nextPosition = GetLocalPointAtAngle (BeginAngle + NormalizedAngle + (Sign * 0.5f * Mathf.PI), t.transform.localPosition.y);
		Vector3 center = Center.AsGamePlaneVector ();
		center.y = t.localPosition.y;
		t.forward = (nextPosition - center).normalized;

		return Active;
	}

	/// <summary>
	/// Sign * MaxAngle is always the sweep's absolute size, so the result is non-negative for a
	/// non-negative speed, and a full arc takes 2 * Radius / localSpeed whatever its sweep. For
	/// example, a sweep of π/2, speed 10, scale 1 and radius 5 give about 1.571 rad/s, so the arc
	/// takes 1 s.
	/// </summary>
	public float WorldSpeedToAngularVelocity (float worldSpeed)
	{
		float localSpeed = worldSpeed / LocalToWorld.lossyScale.z;
		return Sign * MaxAngle * localSpeed / (2f * Radius);
	}

	/// <summary>
	/// Uses the absolute value, so turns in either direction give a non-negative time.
	/// </summary>
	public float PathRemainingTime (float angularVelocity)
	{
		return Mathf.Abs ((MaxAngle - NormalizedAngle) / angularVelocity);
	}

	public float PathTotalTime (float angularVelocity)
	{
		return Mathf.Abs (MaxAngle / angularVelocity);
	}

	public override bool WorldMove (Transform t, float worldSpeed, ref float remainingTime)
	{
		float angularVelocity = WorldSpeedToAngularVelocity (worldSpeed);

		Vector3 center = WorldCenter (t.position.y);

		float remainingTimeBeforeMove = remainingTime;
		Vector3 targetPosition = CalculateWorldPoint (ref remainingTime, t.transform.position.y, angularVelocity);

		// How far t sits from the center beyond ten times Radius, measured before the move.
		float distanceToCenter = t.position.DistanceTo (center) - Radius * 10f;
		float pathRemainingTime = PathRemainingTime (angularVelocity);
		float pathTotalTime = PathTotalTime (angularVelocity);

		if (Active
		    && pathRemainingTime > float.Epsilon
		    && Mathf.Abs (distanceToCenter) > float.Epsilon
		    && !GameSystem.KeepDistanceToPathDuringTurn)
		{
			// Shrinks the offset toward zero by the share of the remaining arc time that this step
			// uses. With offset 2, step 0.1 and 0.4 left, the offset becomes 1.5, easing t onto
			// the arc.
			float modification = Mathf.Lerp (distanceToCenter, 0, remainingTimeBeforeMove / pathRemainingTime);
			targetPosition += (targetPosition - center).normalized * modification;
		}
		else
		{
			// Otherwise the full offset is kept, so t holds its current distance from the center.
			targetPosition += (targetPosition - center).normalized * distanceToCenter;
		}

		t.transform.position = targetPosition;

		Vector3 nextPosition = GetWorldPointAtAngle (BeginAngle + NormalizedAngle + (Sign * 0.5f * Mathf.PI), t.transform.position.y);
		t.forward = (nextPosition - center).normalized;

		// Banks t around z by up to 45 degrees toward the turn. The bank follows a sine of
		// progress, so it is 0 at both ends and 45 halfway through.
		t.localEulerAngles = new Vector3 (t.localEulerAngles.x, t.localEulerAngles.y, Sign * Mathf.Sin ((pathTotalTime - pathRemainingTime) * Mathf.PI / pathTotalTime) * 45f);

		return Active;
	}

	/// <summary>
	/// Center.x maps to x and Center.y to z, and y passes through unchanged.
	/// </summary>
	public Vector3 GetLocalPointAtAngle (float angle, float y)
	{
		Vector3 point = new Vector3 ();
		point.x = Center.x + Radius * Mathf.Cos (angle);
		point.z = Center.y + Radius * Mathf.Sin (angle);
		point.y = y;

		return point;
	}

	public Vector3 GetWorldPointAtAngle (float angle, float y)
	{
		Vector3 point = new Vector3 ();
		point.x = Center.x + Radius * Mathf.Cos (angle);
		point.z = Center.y + Radius * Mathf.Sin (angle);

		if (LocalToWorld != null)
		{
			point = LocalToWorld.localToWorldMatrix.MultiplyPoint3x4 (point);
		}
		// Height is applied after the transform, so y is a world height.
		point.y = y;

		return point;
	}

	public Vector3 GetWorldBeginPoint (float y)
	{
		return GetWorldPointAtAngle (BeginAngle, y);
	}

	public Vector3 GetLocalBeginPoint (float y)
	{
		return GetLocalPointAtAngle (BeginAngle, y);
	}

	public Vector3 WorldBeginPointPlaneNormal ()
	{
		if (LocalToWorld != null)
		{
			// Mapping both the origin and the normal's tip and then subtracting them removes the
			// translation. Normalizing undoes any change of length from scale.
			Vector3 localToWorldPoint = LocalToWorld.localToWorldMatrix.MultiplyPoint3x4 (Vector3.zero);
			Vector3 normalBeginPoint = LocalToWorld.localToWorldMatrix.MultiplyPoint3x4 (LocalBeginPointPlaneNormal);

			return (normalBeginPoint - localToWorldPoint).normalized;
		}

		return LocalBeginPointPlaneNormal;
	}

	public void Build (Vector2 begin, Vector2 corner, Vector2 end, Transform localToWorld)
	{
		LocalToWorld = localToWorld;

		// Radius of the arc
		Radius = (corner - begin).magnitude;
		// The initial heading from begin toward corner, later handed to the approach path as its
		// plane normal.
		LocalBeginPointPlaneNormal = (corner.AsGamePlaneVector () - begin.AsGamePlaneVector ()).normalized;

		// Center of the arc
		Center = (end - corner) + begin;

		// Calculate beginning angle
		BeginAngle = NormalizeAngle (Mathf.Atan2 (begin.y - Center.y, begin.x - Center.x));
		// Angles are taken relative to BeginAngle. For example, begin (0,0), corner (1,0) and end
		// (1,1) give center (0,1), radius 1 and BeginAngle 3π/2. The corner then lies at π/4 and
		// the end at π/2, so MaxAngle is π/2.
		float cornerAngle = NormalizeAngle (Mathf.Atan2 (corner.y - Center.y, corner.x - Center.x) - BeginAngle);
		float endAngle = NormalizeAngle (Mathf.Atan2 (end.y - Center.y, end.x - Center.x) - BeginAngle);

		// Chooses between the counter-clockwise sweep to end and its clockwise complement,
		// whichever passes corner on the way.
		if (cornerAngle < endAngle)
		{
			MaxAngle = endAngle;
		}
		else
		{
			MaxAngle = endAngle - TWOPI;
		}

		Reset (null);
	}

	public override void Reset (Transform t)
	{
		if (t != null)
		{
			// Needs LocalToWorld to be set. The point's z is compared with Center.y, matching the
			// plane mapping of GetLocalPointAtAngle.
			Vector3 startPosition = LocalToWorld.worldToLocalMatrix.MultiplyPoint3x4 (t.transform.position);

			// Calculate normalized angle
			float normalizedAngle = NormalizeAngle (Mathf.Atan2 (startPosition.z - Center.y, startPosition.x - Center.x) - BeginAngle);

			// Shifts by whole turns so the angle falls in [MaxAngle, MaxAngle+2π) for negative
			// sweeps, or in (MaxAngle-2π, MaxAngle] for positive ones. For example, with MaxAngle
			// π/2, a raw angle of 3π/2 becomes -π/2, a quarter turn before the start.
			if (Sign < 0)
			{
				normalizedAngle -= TWOPI;
				while (normalizedAngle < MaxAngle)
					normalizedAngle += TWOPI;
			}
			else
			{
				while (normalizedAngle > MaxAngle)
					normalizedAngle -= TWOPI;
			}

			NormalizedAngle = normalizedAngle;
		}
		else
		{
			NormalizedAngle = 0f;
		}

		base.Reset (t);
	}

	public void BuildLocalApproachPath (PlaneApproachPath approachPath, Transform t)
	{
		// Build approach point
		Vector3 approachPoint = GetLocalBeginPoint (t.localPosition.y);
		Vector3 approachNormal = LocalBeginPointPlaneNormal;
		approachPath.Build (approachPoint, approachNormal);
	}

	/// <summary>
	/// Gives the approach path the arc's begin point at t's current height, with the initial
	/// heading as its plane normal.
	/// </summary>
	public void BuildWorldApproachPath (PlaneApproachPath approachPath, Transform t)
	{
		// Build approach point
		Vector3 approachPoint = GetWorldBeginPoint (t.position.y);
		Vector3 approachNormal = WorldBeginPointPlaneNormal ();
		approachPath.Build (approachPoint, approachNormal);
	}

	#endregion

	#region Properties

	public Transform LocalToWorld { get; protected set; }

	public float NormalizedAngle { get; protected set; }

	public float BeginAngle { get; protected set; }

	public float MaxAngle { get; protected set; }

	public float Radius { get; protected set; }

	public Vector2 Center { get; protected set; }

	/// <summary>
	/// A zero MaxAngle also counts as -1.
	/// </summary>
	public int Sign
	{
		get
		{
			if (MaxAngle > 0)
			{
				return 1;
			}
			return -1;
		}
	}

	public Vector3 LocalBeginPointPlaneNormal { get; protected set; }

	public override bool CanProcessExternalMovement
	{
		get
		{
			// ARC paths cannot be located to external movement
			return false;
		}
	}

	#endregion
}

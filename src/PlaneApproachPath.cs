using UnityEngine;

/// <summary>
/// Plane approach path.
/// Can be used to smootly move an object towards a given plane. Useful for handling slopes.
/// </summary>
public class PlaneApproachPath : Path
{
    /// <summary>
    /// Activates nothing on its own; Build must be called to set the plane and make the path
    /// active.
    /// </summary>
    public PlaneApproachPath()
        : base ()
    {
    }

    /// <summary>
    /// True because this path only pushes along the plane normal, so other movement can be applied
    /// in the same frame.
    /// </summary>
    public override bool CanProcessExternalMovement
    {
        get
        {
            return true;
        }
    }

    public Vector3 PointOnPlane
    {
        get;
        protected set;
    }
    
    public Vector3 PlaneNormal
    {
        get;
        protected set;
    }

    /// <summary>
    /// The normal is used as given; distances and steps scale with its length, so a unit normal
    /// keeps them in world units.
    /// </summary>
    public void Build(Vector3 pointOnPlane, Vector3 planeNormal)
    {
        PointOnPlane = pointOnPlane;
        PlaneNormal = planeNormal;

        Reset(null);
    }

	public override bool WorldMove(Transform t, float worldSpeed, ref float remainingTime)
	{
        // Signed distance to the plane along the normal, e.g. point (0,2,0), normal (0,1,0),
        // position y=0.5 gives 1.5.
        float distance = Vector3.Dot(PointOnPlane - t.position, PlaneNormal);

        if (distance > float.Epsilon)       // meaning that t is behind the planeApproachPath with respect to the normal 
        {
            // Example: speed 5 and 0.2 s give 1 unit of travel; with distance 1.5 the object moves
            // 1 and stays active.
            float traversableDistance = worldSpeed * remainingTime;    

            if (traversableDistance >= distance)        // approach passed
            {
                t.position = t.position + (PlaneNormal * distance);     // equal to jump to the plane
                     
                // Unused time is handed back so the caller can spend it on the next path; a zero
                // worldSpeed here would divide by zero.
                remainingTime = (traversableDistance - distance) / worldSpeed;
                Active = false;
            }
            else
            {
                remainingTime = 0f;      // no plenty       
                t.position = t.position + (PlaneNormal * traversableDistance);     // jump one way
            }
        }
        else        // >= 0 means that t is in front the planeApproachPath with respect to the normal 
        {
            Active = false;
        }

        return Active;
    }

	/// <summary>
	/// Same as WorldMove but in the parent's space, so PointOnPlane and PlaneNormal must be given
	/// in local coordinates.
	/// </summary>
	public override bool LocalMove(Transform t, float worldSpeed, ref float remainingTime)
	{
        float distance = Vector3.Dot(PointOnPlane - t.localPosition, PlaneNormal);

        if (distance > float.Epsilon)       // meaning that t is behind the planeApproachPath with respect to the normal 
        {
            float traversableDistance = worldSpeed * remainingTime;

            if (traversableDistance >= distance)        // approach passed
            {
                t.localPosition = t.localPosition + (PlaneNormal * distance);     // equal to jump to the plane

                remainingTime = (traversableDistance - distance) / worldSpeed;
                Active = false;
            }
            else
            {
                remainingTime = 0f;      // no plenty       
                t.localPosition = t.localPosition + (PlaneNormal * traversableDistance);     // jump one way
            }
        }
        else        // >= 0 means that t is in front the planeApproachPath with respect to the normal 
        {
            Active = false;
        }

        return Active;
	}
}

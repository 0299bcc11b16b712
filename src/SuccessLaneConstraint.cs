/*
 * Template for a lane constraint whose lane and decor are given by id or sentinel, turned into a
 * concrete LaneConstraint at a placement position.
 */
using UnityEngine;

public class SuccessLaneConstraint
{
    public SuccessLaneConstraint(int laneId, int decorId, float begin, float end)
    {
        LaneId = laneId;
        DecorId = decorId;
        Begin = begin;
        End = end;
    }

    /// <summary>
    /// -1 means the lane or decor passed to MakeLaneConstraint; -2 means null, which LaneConstraint
    /// treats as matching any.
    /// </summary>
    public static int DECOR_RESTRICTION_FOR_SAME = -1;
    public static int DECOR_RESTRICTION_FOR_ALL = -2;
    public static int LANE_RESTRICTION_FOR_SAME = -1;
    public static int LANE_RESTRICTION_FOR_ALL = -2;

    public int LaneId
    {
        get;
        protected set;
    }

    public float Begin
    {
        get;
        protected set;
    }

    public float End
    {
        get;
        protected set;
    }

    public int DecorId
    {
        get;
        protected set;
    }

    public LaneConstraint MakeLaneConstraint(Lane lane, Decor decor, float addedPosition)
    {
        Lane finalLane;
        if (LaneId == LANE_RESTRICTION_FOR_SAME)
        {
            finalLane = lane;
        }
        else if (LaneId == LANE_RESTRICTION_FOR_ALL)
        {
            finalLane = null;
        }
        else
        {
            // Any other id is looked up through GameSystem.
            finalLane = GameSystem.GetLaneById(LaneId);
        }

        Decor finalDecor;
        if (DecorId == DECOR_RESTRICTION_FOR_SAME)
        {
            finalDecor = decor;
        }
        else if (DecorId == DECOR_RESTRICTION_FOR_ALL)
        {
            finalDecor = null;
        }
        else
        {
            finalDecor = GameSystem.GetDecorById(DecorId);
        }

        // Shifts the stored range to the placement: Begin 0 and End 5 with addedPosition 100 yield
        // 100 to 105.
        return new LaneConstraint(finalLane, Begin + addedPosition, End + addedPosition, finalDecor);
    }
}

/*
 * Describes a blocked range of positions on a lane for a decor, where a null lane or decor matches
 * any.
 */
using UnityEngine;

//This type prevents overlaps
public class LaneConstraint
{
    public LaneConstraint(Lane lane, float begin, float end, Decor decor)
    {
        Lane = lane;
        Begin = begin;
        End = end;
        Decor = decor;
    }

    public Lane Lane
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

    public Decor Decor
    {
        get;
        protected set;
    }

    public LaneConstraint Translated(float delta)
    {
        // Returns a shifted copy; this instance keeps its values.
        return new LaneConstraint(Lane, Begin + delta, End + delta, Decor);
    }

    public bool IsRestricted(Decor decor, float whereAreWe, Lane lane)
    {
        bool restrictionForLane = 
            Lane == null || Lane == lane;
        bool restrictionForDecor = 
            Decor == null || Decor == decor;

        // The range check is inclusive at both ends: Begin 10, End 20 restricts position 20 but
        // not 20.1.
        return restrictionForDecor && restrictionForLane && Begin <= whereAreWe && End >= whereAreWe;
    }
}

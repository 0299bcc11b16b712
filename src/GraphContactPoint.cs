/*
 * Base for points that link to one partner point both ways: setting the partner's link keeps the
 * pair mutual, and preparing for reuse breaks both sides so a pooled point leaves no stale
 * back-link.
 */
using UnityEngine;

public abstract class GraphContactPoint : GraphPathObject
{
    public GraphContactPoint ContactedPoint { get; protected set; }

    protected void TrySetContactedPointOfContactedPoint(GraphContactPoint contactedPoint)
    {
        if (ContactedPoint != null)
        {
            ContactedPoint.ContactedPoint = contactedPoint;
        }
    }

    protected override void DoPrepareForReUse()
    {
        TrySetContactedPointOfContactedPoint(null);
        ContactedPoint = null;
    }

    protected override void DoPrepareForPool()
    {
        //do nothing
    }
}

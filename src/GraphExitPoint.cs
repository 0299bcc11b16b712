/*
 * Exit point of a node. Given an enter point of another node, it snaps that node onto itself,
 * carries the distance counters over and links the two points both ways. At wake, left and right
 * exits also build a short arc in their own local space that turns from the node's entry toward
 * this exit. The direction and the distance to the node's enter point are worked out on first read
 * and kept.
 */
using UnityEngine;

public class GraphExitPoint : GraphContactPoint
{
    public ArcPath LocalTurnPath { get; protected set; }

    protected override void OnAwake()
    {
        if (Direction == ExitDirection.Left || Direction == ExitDirection.Right)
        {
            float turnPadding = 0.25f;

            LocalTurnPath = new ArcPath();

            // Node centre and enter point are taken into this exit's local space, where the exit
            // itself is the origin.
            Vector3 nodeCenter = transform.worldToLocalMatrix.MultiplyPoint3x4
                (Node.MiddlePoint.transform.position);
            Vector3 enterPosition = transform.worldToLocalMatrix.MultiplyPoint3x4
                (Node.EnterPoint.transform.position);
            Vector3 exitPosition = Vector3.zero;

            // The arc starts 0.25 units from the centre toward the enter point and ends 0.25 units
            // toward this exit, so it rounds the corner through the centre.
            Vector3 arcBegin = nodeCenter
                + (enterPosition - nodeCenter).normalized * turnPadding;
            Vector3 arcEnd = nodeCenter
                + (exitPosition - nodeCenter).normalized * turnPadding;

            LocalTurnPath.Build
                (
                arcBegin.AsGamePlaneVector()
                , nodeCenter.AsGamePlaneVector()
                , arcEnd.AsGamePlaneVector()
                , transform
                );
        }
        else
        {
            LocalTurnPath = null;
        }

        base.OnAwake();
    }

    private TResult<float> localDistanceToEnterPoint = new TResult<float>(0, false);
    public float LocalDistanceToEnterPoint
    {
        get
        {
            if (!localDistanceToEnterPoint.Defined)
            {
                // Both positions are local to the same parent, so this is their distance in the
                // parent's space; the first enter point found under the parent is used.
                localDistanceToEnterPoint.Result = Vector3.Distance
                    (transform.localPosition
                    , transform.parent.GetComponentInChildren<GraphEnterPoint>().transform.localPosition
                    );
                localDistanceToEnterPoint.Defined = true;
            }
            return localDistanceToEnterPoint.Result;
        }
    }

    public float UpdateDecorationDistance(float whereAreWe)
    {
        float result = 0;
        // Only a forward exit adds the through distance, so 10 plus a 4 unit node gives 14; left
        // and right exits return 0.
        if (Direction == ExitDirection.Forward)
        {
            result = whereAreWe + LocalDistanceToEnterPoint;
        }
        return result;
    }

    private ExitDirection direction = ExitDirection.None;
    public ExitDirection Direction
    {
        get
        {
            // A name matching none of the three leaves the value at None, so the match is tried
            // again on every read.
            if (direction == ExitDirection.None)
            {
                if (name == "ExitPointL")
                {
                    direction = ExitDirection.Left;
                }
                else if (name == "ExitPointF")
                {
                    direction = ExitDirection.Forward;
                }
                else if (name == "ExitPointR")
                {
                    direction = ExitDirection.Right;
                }
            }
            return direction;
        }
    }

    public GraphEnterPoint ContactedEnterPoint
    {
        get { return ContactedPoint as GraphEnterPoint; }
        set
        {
            // Releases the old partner's back-link before replacing it; with a null value the last
            // step finds no partner and the exit ends unlinked.
            TrySetContactedPointOfContactedPoint(null);
            ContactedPoint = value;

            if (ContactedPoint != null)
            {
                ContactedPoint.Node.transform.rotation = transform.rotation;
                // Moves the node so its enter point, as the turned node now holds it, sits on this
                // exit's position.
                ContactedPoint.Node.transform.position = transform.position
                    - (ContactedPoint.transform.position - ContactedPoint.Node.transform.position);


                ContactedPoint.Node.NodeDistanceToRoot = Node.NodeDistanceToRoot + 1;

                if (ContactedPoint.Node.NameSpace == Node.NameSpace)
                {
                    ContactedPoint.Node.NodeDistanceToNameSpaceRoot
                 = Node.NodeDistanceToNameSpaceRoot + 1;
                }
                else
                {
                    ContactedPoint.Node.NodeDistanceToNameSpaceRoot = 0;
                }

                // With ActiveSpaceLife 5 and this node at namespace distance 4, a node in the same
                // namespace gets 5 and becomes a changer; a node in another namespace gets 0.
                ContactedPoint.Node.IsNameSpaceChanger =
                 GameSystem.ActiveSpaceLife <= ContactedPoint.Node.NodeDistanceToNameSpaceRoot;

            }
            TrySetContactedPointOfContactedPoint(this);
        }
    }


    public enum ExitDirection
    {
        None,
        Left,
        Forward,
        Right
    }
}

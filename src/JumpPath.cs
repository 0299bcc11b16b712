/*
 * Moves a transform's height through a queue of target points built from an array. WorldMove
 * spends the frame's remaining time covering the forward distance to the current node at world
 * speed. It reaches nodes in order, raising TargetChanged for each one, and recurses until time or
 * nodes run out. Reset must activate the path first. LocalMove only ends the path.
 */
using System.Collections.Generic;
using UnityEngine;

public class JumpPath : Path
{
    public event JumpPathTargetChangedEventHandler TargetChanged;

    public JumpPath()
    {
        PathNodes = new List<JumpPathNode>();
    }

    /// <summary>
    /// Create the jump path for the indicated height change.
    /// </summary>
    /// <param name="positions">Positions.</param>
    public void Build(Vector3[] positions)
    {
        // Replaces any remaining nodes; Active is not set here, so Reset must be called before
        // WorldMove has any effect.
        this.PathNodes.Clear();

        for (int i = 0; i < positions.Length; ++i)
        {
            PathNodes.Add(new JumpPathNode(positions[i], i));
        }
    }

    public JumpPathNode CurrentTarget
    {
        get
        {
            // Index 0 is the node being approached; null once all nodes are consumed.
            return PathNodes.Count > 0 ? this.PathNodes[0] : null;
        }
    }

    /// <summary>
    /// Drops the reached node, deactivates the path when none remain, then reports the node just
    /// left.
    /// </summary>
    private void ChangeTarget()
    {
        var lastTarget = CurrentTarget;

        if (PathNodes.Count > 0)
        {
            PathNodes.RemoveAt(0);
        }

        if (Active == true && CurrentTarget == null)
        {
            Active = false;
        }

        if (TargetChanged != null)
        {
            TargetChanged(this, lastTarget);
        }
    }

    public override bool WorldMove(Transform t, float worldSpeed, ref float remainingTime)
    {
        if (Active == true)
        {
            if (CurrentTarget == null)
            {
                Active = false;
            }
            else if (remainingTime > float.Epsilon)
            {
                // Only height changes here; the distance from the transform to projPoint, derived
                // from the target and the transform's forward line, paces the height change.
                Vector3 projPoint = UnityExtensions.WorldProjectPointToLine(CurrentTarget.Position, t.position.WithY(t.position.y), t.forward);

                float distance = projPoint.DistanceTo(t.position);

                if (distance > float.Epsilon)
                {
                    float requiredTime = distance / worldSpeed;

                    // Example: distance 2 at speed 4 needs 0.5 s. With 0.7 s left the node is
                    // reached and 0.2 s carries on to the next node. With 0.2 s left, y moves 0.4
                    // of the way.
                    if (remainingTime >= requiredTime)
                    {
                        remainingTime -= requiredTime;

                        t.position = t.position.WithY(CurrentTarget.Position.y);
                        ChangeTarget();
                        WorldMove(t, worldSpeed, ref remainingTime);
                    }
                    else
                    {
                        t.position = t.position.WithY(Mathf.Lerp(t.position.y, CurrentTarget.Position.y, remainingTime / requiredTime));
                    }
                }
                else
                {
                    // Already level with the target along the line, so it snaps and advances
                    // without using time.
                    t.position = t.position.WithY(CurrentTarget.Position.y);
                    ChangeTarget();
                    WorldMove(t, worldSpeed, ref remainingTime);
                }
            }
        }

        return Active;
    }

    /// <summary>
    /// This path works only in world space; a local move just ends it.
    /// </summary>
    public override bool LocalMove(Transform t, float worldSpeed, ref float remainingTime)
    {
        Active = false;
        return Active;
    }

    public override bool CanProcessExternalMovement
    {
        get
        {
            return false;
        }
    }

    public class JumpPathNode
    {
        public JumpPathNode(Vector3 position, int pathIndex)
        {
            this.Position = position;
            this.PathIndex = pathIndex;
        }

        public Vector3 Position
        {
            get;
            protected set;
        }

        public int PathIndex
        {
            get;
            protected set;
        }
    }

    private List<JumpPathNode> PathNodes;
}

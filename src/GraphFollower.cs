using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves along the track graph at GameSystem.Speed from path object to path object (a node's enter
/// point, its middle point, the chosen exit, the next node's enter point ...). The runner is its
/// child; turns are chosen at a turning node's middle point, forward is taken when none is chosen.
/// </summary>
public class GraphFollower : SingletonBehaviour<GraphFollower>
{
    public class PathObject
    {
        public PathObject(GraphPathObject graphObject)
        {
            GraphObject = graphObject;
        }

        public GraphPathObject GraphObject { get; protected set; }
    }

    public enum TurnTryResult
    {
        Success,
        NoExitInThatDirection,
        NoLocalTurnPath,
        InvalidAddPathObject
    }

    public delegate void TargetPathObjectChangedHandler(GraphFollower sender, PathObject oldPathObject);
    public delegate void PathObjectAddedHandler(GraphFollower sender);
    public delegate void TurnTriedHandler(GraphFollower sender, GraphMiddlePoint turnPoint, GraphExitPoint.ExitDirection direction, TurnTryResult tryResult);
    public delegate void NodeUnderChangedHandler(GraphFollower sender, GraphNode oldNode);

    public event TargetPathObjectChangedHandler TargetChanged;
    public event PathObjectAddedHandler PathObjectAdded;
    public event EventHandler TurnPointChanged;
    public event TurnTriedHandler TurnTried;
    public event NodeUnderChangedHandler NodeUnderChanged;

    private List<PathObject> path = new List<PathObject>();
    private GraphPathObject lastReached;
    private GraphNode nodeUnder;
    private float moveDistance;

    /// <summary>
    /// Distance gone straight on past a turn point that has no forward exit and no chosen exit yet;
    /// -1 while not past one.
    /// </summary>
    private float overrun = -1;

    public PathObject CurrentTarget
    {
        get { return path.Count > 0 ? path[0] : null; }
    }

    public PathObject NextTarget
    {
        get { return path.Count > 1 ? path[1] : null; }
    }

    public GraphMiddlePoint TurnPoint { get; private set; }

    /// <summary>
    /// The distance travelled this run in the units of the HUD and the score.
    /// </summary>
    public float GetFineTunedMoveDistance()
    {
        return moveDistance * GameSystem.DistanceMultiplier;
    }

    void Update()
    {
        if (PausableMB.CanCallUpdates(true, true))
        {
            Move(GameSystem.Speed * Time.deltaTime);
        }
    }

    private void Move(float distance)
    {
        while (distance > 0 && CurrentTarget != null)
        {
            if (overrun >= 0)
            {
                if (NextTarget != null)
                {
                    overrun = -1;
                    ReachTarget();
                    continue;
                }
                // No way on yet: straight ahead, the turn can still be chosen within the tolerance.
                transform.position += transform.forward * distance;
                moveDistance += distance;
                overrun += distance;
                if (TurnPoint != null && overrun > TurnPoint.TurnPointTolerance)
                {
                    SetTurnPoint(null);
                }
                return;
            }

            Vector3 toTarget = CurrentTarget.GraphObject.transform.position - transform.position;
            float targetDistance = toTarget.magnitude;
            if (targetDistance > float.Epsilon)
            {
                transform.forward = toTarget;
            }

            if (targetDistance > distance)
            {
                transform.position += toTarget * (distance / targetDistance);
                moveDistance += distance;
                return;
            }

            transform.position = CurrentTarget.GraphObject.transform.position;
            moveDistance += targetDistance;
            distance -= targetDistance;

            GraphMiddlePoint middlePoint = CurrentTarget.GraphObject as GraphMiddlePoint;
            if (middlePoint != null && middlePoint.IsTurnDecisionPoint && NextTarget == null)
            {
                // Nothing chosen: forward where the node has a forward exit, else straight on.
                if (middlePoint.Node.ExitPointF != null)
                {
                    AddPathObject(middlePoint.Node.ExitPointF);
                }
                else
                {
                    overrun = 0;
                    continue;
                }
            }
            ReachTarget();
        }
    }

    private void ReachTarget()
    {
        PathObject oldTarget = CurrentTarget;
        path.RemoveAt(0);
        lastReached = oldTarget.GraphObject;
        if (TurnPoint != null && lastReached is GraphExitPoint && lastReached.Node == TurnPoint.Node)
        {
            SetTurnPoint(null);
        }
        if (path.Count == 0)
        {
            CompletePath();
        }
        CheckTurnPoint();

        if (TargetChanged != null)
        {
            TargetChanged(this, oldTarget);
        }

        if (lastReached.Node != nodeUnder)
        {
            GraphNode oldNode = nodeUnder;
            nodeUnder = lastReached.Node;
            if (NodeUnderChanged != null)
            {
                NodeUnderChanged(this, oldNode);
            }
        }
    }

    private void CheckTurnPoint()
    {
        GraphMiddlePoint middlePoint = CurrentTarget != null ? CurrentTarget.GraphObject as GraphMiddlePoint : null;
        if (middlePoint != null && middlePoint.IsTurnDecisionPoint && middlePoint != TurnPoint)
        {
            SetTurnPoint(middlePoint);
        }
    }

    private void SetTurnPoint(GraphMiddlePoint turnPoint)
    {
        TurnPoint = turnPoint;
        if (TurnPointChanged != null)
        {
            TurnPointChanged(this, EventArgs.Empty);
        }
    }

    private static List<GraphPathObject> NextOf(GraphPathObject pathObject)
    {
        GraphExitPoint exitPoint = pathObject as GraphExitPoint;
        if (exitPoint != null)
        {
            var result = new List<GraphPathObject>();
            if (exitPoint.ContactedEnterPoint != null)
            {
                result.Add(exitPoint.ContactedEnterPoint);
            }
            return result;
        }
        return pathObject.NextGraphPathObjects;
    }

    /// <summary>
    /// Queues a path object; it must follow the last queued (or last reached) one. Returns false
    /// when it does not.
    /// </summary>
    public bool AddPathObject(GraphPathObject pathObject)
    {
        GraphPathObject last = path.Count > 0 ? path[path.Count - 1].GraphObject : lastReached;
        if (pathObject == null || (last != null && !NextOf(last).Contains(pathObject)))
        {
            return false;
        }

        path.Add(new PathObject(pathObject));
        if (path.Count == 1)
        {
            CheckTurnPoint();
        }
        if (PathObjectAdded != null)
        {
            PathObjectAdded(this);
        }
        return true;
    }

    /// <summary>
    /// Queues the path objects ahead along the built graph, up to the next choice object.
    /// </summary>
    public void CompletePath()
    {
        GraphPathObject last = path.Count > 0 ? path[path.Count - 1].GraphObject : lastReached;
        while (last != null && !last.IsChoiceObject)
        {
            List<GraphPathObject> next = NextOf(last);
            if (next.Count == 0 || !AddPathObject(next[0]))
            {
                break;
            }
            last = next[0];
        }
    }

    public void TryTurnLeft()
    {
        TryTurn(GraphExitPoint.ExitDirection.Left);
    }

    public void TryTurnRight()
    {
        TryTurn(GraphExitPoint.ExitDirection.Right);
    }

    private void TryTurn(GraphExitPoint.ExitDirection direction)
    {
        if (TurnPoint == null)
        {
            return;
        }

        GraphExitPoint exitPoint = null;
        foreach (GraphExitPoint candidate in TurnPoint.Node.GetExitPoints())
        {
            if (candidate.Direction == direction)
            {
                exitPoint = candidate;
            }
        }

        TurnTryResult result;
        if (exitPoint == null)
        {
            result = TurnTryResult.NoExitInThatDirection;
        }
        else if (exitPoint.LocalTurnPath == null)
        {
            result = TurnTryResult.NoLocalTurnPath;
        }
        else if (!AddPathObject(exitPoint))
        {
            result = TurnTryResult.InvalidAddPathObject;
        }
        else
        {
            result = TurnTryResult.Success;
        }

        if (TurnTried != null)
        {
            TurnTried(this, TurnPoint, direction, result);
        }
    }

    /// <summary>
    /// The runner reached the end of a turn it did not take: it crashes; if the run goes on, the
    /// follower takes that node's first exit.
    /// </summary>
    public void ProcessTurnEndPointColliderCrash(GraphTurnEndPoint turnEndPoint)
    {
        GameSystem.CharacterNode.Crashed(CrashType.Up, true, CrashMaterialType.Rock);

        if (overrun >= 0 && NextTarget == null)
        {
            AddPathObject(turnEndPoint.Node.GetExitPoints()[0]);
        }
    }
}

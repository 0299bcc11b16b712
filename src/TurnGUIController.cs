/*
 * Drives the left and right turn cues from graph follower events. When the turn point changes,
 * both cues are reset and each is lit only if the new node has an exit that way. When a turn is
 * tried, the chosen side flashes success or fail, and the other side, if still lit, flashes fail.
 */
using System;
using UnityEngine;

public class TurnGUIController : MonoBehaviour
{

    /// <summary>
    /// Looked up on each access, so both cue components must sit on this same object.
    /// </summary>
    private LeftTurnGUI LeftTurn
    {
        get
        {
            return GetComponent<LeftTurnGUI>();
        }
    }

    private RightTurnGUI RightTurn
    {
        get
        {
            return GetComponent<RightTurnGUI>();
        }
    }

    void Start()
    {
        GraphFollower.Instance.TurnPointChanged += Instance_TurnPointChanged;
        GraphFollower.Instance.TurnTried += Instance_TurnTried;
    }

    void Instance_TurnTried(GraphFollower graphFollower, GraphMiddlePoint turnPoint, GraphExitPoint.ExitDirection direction, GraphFollower.TurnTryResult tryResult)
    {
        TurnGUI target = null;
        TurnGUI other = null;

        // Any direction other than Left, including Forward, is shown on the right cue.
        if (direction == GraphExitPoint.ExitDirection.Left)
        {
            target = LeftTurn;
            other = RightTurn;
        }
        else
        {
            target = RightTurn;
            other = LeftTurn;
        }

        // Results not listed here change neither cue.
        switch (tryResult)
        {
            case GraphFollower.TurnTryResult.Success:
            target.ObjectState = TurnGUI.State.success;
            if (other.ObjectState == TurnGUI.State.active)
            {
                other.ObjectState = TurnGUI.State.fail;
            }
            break;

            case GraphFollower.TurnTryResult.NoExitInThatDirection:
            case GraphFollower.TurnTryResult.NoLocalTurnPath:
            case GraphFollower.TurnTryResult.InvalidAddPathObject:

            target.ObjectState = TurnGUI.State.fail;
            if (other.ObjectState == TurnGUI.State.active)
            {
                other.ObjectState = TurnGUI.State.fail;
            }
            break;
        }
    }

    void Instance_TurnPointChanged(object sender, EventArgs e)
    {
        GraphFollower spaceFollower = sender as GraphFollower;

        // Resetting first also ends any flash still fading from the last turn point.
        LeftTurn.ObjectState = TurnGUI.State.notActive;
        RightTurn.ObjectState = TurnGUI.State.notActive;
        if (spaceFollower.TurnPoint != null)
        {
            var exits = spaceFollower.TurnPoint.Node.GetExitPoints();
            for (int i = 0; i < exits.Count; i++)
            {
                if (exits[i].Direction == GraphExitPoint.ExitDirection.Left)
                {
                    LeftTurn.ObjectState = TurnGUI.State.active;
                }
                else if (exits[i].Direction == GraphExitPoint.ExitDirection.Right)
                {
                    RightTurn.ObjectState = TurnGUI.State.active;
                }
            }
        }
    }
}

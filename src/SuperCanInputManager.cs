/*
 * Sorts each tracked touch into a left or right turn or an up or down move, using the direction
 * from its first to its last sample, and then checks each new segment against that direction. The
 * base class calls DoTouchUpdate for each sample it adds, which runs Classify. DoTouchEnded
 * collects finished touches in a per-pass list, which DoBeforeProcessTouches clears and
 * DoAfterProcessTouches reads. At the end of a pass, the first finished turn or move raises Turn
 * or Move if few enough of its segments strayed. Accelerometer updates forward the y axis to
 * Acceleration.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SuperCanInputManager : TouchInputManager
{
    /// <summary>
    /// Tag values stored in TouchInfo.Tag and ProcessTag; 0 matches what the TouchInfo constructor
    /// assigns, so every new touch starts out waiting for classification.
    /// </summary>
    public const int INPUT_TAG_CLASSIFICATION_WAITING = 0;
    public const int INPUT_TAG_LEFT_TURN = 1;
    public const int INPUT_TAG_RIGHT_TURN = 2;
    public const int INPUT_TAG_UP_MOVE = 3;
    public const int INPUT_TAG_DOWN_MOVE = 4;
    public const int INPUT_TAG_INVALID = 5;

    public delegate void MoveEventHandler(TouchInputManager.TouchInfo touchInfo, TouchInputManager.TouchData firstTouchData, TouchInputManager.TouchData lastTouchData);
    public delegate void TurnEventHandler(TouchInputManager.TouchInfo touchInfo, TouchInputManager.TouchData firstTouchData, TouchInputManager.TouchData lastTouchData);
    public delegate void TouchEndEventHandler(TouchInputManager.TouchInfo touchInfo);
    public delegate void AccelerationHandler(float yDimensionValue);

    public event MoveEventHandler Move;
    public event TurnEventHandler Turn;
    public event AccelerationHandler Acceleration;

    /// <summary>
    /// Largest share of strayed segments (Counter divided by sample count) a turn may have and
    /// still raise Turn; with 10 samples, 3 strays give 0.3 and pass, 4 give 0.4 and fail.
    /// </summary>
    protected static float TurnValidationRatio = 0.3f;

    /// <summary>
    /// Maps a tag constant to a name for logging; any other value gives UNKNOWN.
    /// </summary>
    public static string TagName(int tag)
    {
        string str = "UNKNOWN";
        if (tag==INPUT_TAG_CLASSIFICATION_WAITING)
        {
            str = "INPUT_TAG_CLASSIFICATION_WAITING";
        }
        else if (tag == INPUT_TAG_LEFT_TURN)
        {
            str = "INPUT_TAG_LEFT_TURN";
        }
        else if (tag == INPUT_TAG_RIGHT_TURN)
        {
            str = "INPUT_TAG_RIGHT_PUSH";
        }
        else if (tag == INPUT_TAG_UP_MOVE)
        {
            str = "INPUT_TAG_UP_MOVE";
        }
        else if (tag == INPUT_TAG_DOWN_MOVE)
        {
            str = "INPUT_TAG_DOWN_MOVE";
        }
        else if (tag == INPUT_TAG_INVALID)
        {
            str = "INPUT_TAG_INVALID";
        }
        return str;
    }

    /// <summary>
    /// True if any touch in the list carries the invalid tag; an empty list gives false.
    /// </summary>
    public static bool ContainsInvalidInput(List<TouchInputManager.TouchInfo> touchInfos)
    {
        bool contains = false;
        foreach (TouchInputManager.TouchInfo touchInfo in touchInfos)
        {
            if (touchInfo.Tag == INPUT_TAG_INVALID)
            {
                contains = true;
                break;
            }
        }
        return contains;
    }
    public static int CountOlder(List<TouchInputManager.TouchInfo> touchInfos, float lifeTime)
    {
        int count = 0;
        foreach (TouchInputManager.TouchInfo touchInfo in touchInfos)
        {
            if (touchInfo.LifeTime >= lifeTime)
            {
                count++;
                break;
            }
        }
        return count;
    }
    /// <summary>
    /// Only the y component of the device acceleration is passed on; DoAwake subscribes an empty
    /// handler, so the event has a listener once the object has woken.
    /// </summary>
    protected void AccelerationInput()
    {
        Acceleration(Input.acceleration.y);
    }
    /// <summary>
    /// An unclassified touch is tagged once it has two or more samples and its end lies at least
    /// one unit from its start. After that, only the latest segment (second-to-last to last sample)
    /// is checked, and ProcessTag tells whether this sample fits the tag.
    /// </summary>
    protected void Classify(TouchInputManager.TouchInfo touchInfo, float currentTime)
    {
        float angle = 0;
        if (touchInfo.Tag == INPUT_TAG_CLASSIFICATION_WAITING)
        {
            if (touchInfo.Count > 1)
            {
                // Under one unit counts as no movement yet, so the touch stays waiting and is
                // tried again on its next sample.
                float dist = Vector2.Distance(touchInfo.LastData.Position, touchInfo.FirstData.Position);
                if (dist >= 1f)
                {
                    // Atan2 of the y and x deltas gives degrees counterclockwise from positive x;
                    // for example, first (0,0) and last (-10,2) give about 168.7, which lands in
                    // the left sector.
                    angle = NormalizeAngleInDegree(Mathf.Rad2Deg * Mathf.Atan2(
                    touchInfo.LastData.Position.y - touchInfo.FirstData.Position.y,
                    touchInfo.LastData.Position.x - touchInfo.FirstData.Position.x));
                    // The sectors are 90 degrees wide, centred on 180 (left), 0/360 (right), 90
                    // (up) and 270 (down); the boundary angles 45 and 315 go to right, 135 and 225
                    // to left.
                    if (angle >= 135 && angle <= 225)
                    {
                        touchInfo.Tag = INPUT_TAG_LEFT_TURN;
                        TimedDebugTextManager.AddText("INPUT_TAG_LEFT_TURN: " + Time.realtimeSinceStartup);
                    }
                    else if ((angle >= 0 && angle <= 45) ||
                        (angle <= 360 && angle >= 315))
                    {
                        touchInfo.Tag = INPUT_TAG_RIGHT_TURN;
                        TimedDebugTextManager.AddText("INPUT_TAG_RIGHT_TURN: " + Time.realtimeSinceStartup);
                    }
                    else if (angle > 45 && angle < 135)
                    {
                        touchInfo.Tag = INPUT_TAG_UP_MOVE;
                    }
                    else if (angle > 225 && angle < 315)
                    {
                        touchInfo.Tag = INPUT_TAG_DOWN_MOVE;
                    }
                    else
                    {
                        touchInfo.Tag = INPUT_TAG_INVALID;
                    }
                }
            }
            touchInfo.ProcessTag = touchInfo.Tag;
        }
        else
        {
            // This branch is only reached after Classify has tagged the touch, and it tags only
            // when Count > 1, so CountMinusTwo is in range. ProcessTag starts as the tag and is
            // overwritten below when the latest segment points elsewhere.
            touchInfo.ProcessTag = touchInfo.Tag;
            if (touchInfo.Tag == INPUT_TAG_LEFT_TURN)
            {
                angle = NormalizeAngleInDegree(Mathf.Rad2Deg * Mathf.Atan2(
                   touchInfo.LastData.Position.y - touchInfo.CountMinusTwo.Position.y,
                   touchInfo.LastData.Position.x - touchInfo.CountMinusTwo.Position.x));
                // A straying turn keeps its tag: the sample is marked invalid in ProcessTag and,
                // if the segment is longer than one unit, counted in Counter for the ratio check
                // in DoAfterProcessTouches.
                if (!(angle >= 135 && angle <= 225))
                {
                    touchInfo.ProcessTag = INPUT_TAG_INVALID;
                    if (Vector2.Distance(touchInfo.LastData.Position, touchInfo.CountMinusTwo.Position) > 1)
                    {
                        touchInfo.Counter++;
                    }
                }
            }
            else if (touchInfo.Tag == INPUT_TAG_RIGHT_TURN)
            {
                angle = NormalizeAngleInDegree(Mathf.Rad2Deg * Mathf.Atan2(
                   touchInfo.LastData.Position.y - touchInfo.CountMinusTwo.Position.y,
                   touchInfo.LastData.Position.x - touchInfo.CountMinusTwo.Position.x));

                // Same check as the left turn, with the right sector wrapping around 0/360.
                if (!((angle >= 0 && angle <= 45) || (angle <= 360 && angle >= 315)))
                {
                    touchInfo.ProcessTag = INPUT_TAG_INVALID;
                    if (Vector2.Distance(touchInfo.LastData.Position, touchInfo.CountMinusTwo.Position) > 1)
                    {
                        touchInfo.Counter++;
                    }
                }
            }
            else if (touchInfo.Tag == INPUT_TAG_UP_MOVE)
            {
                angle = NormalizeAngleInDegree(Mathf.Rad2Deg * Mathf.Atan2(
                  touchInfo.LastData.Position.y - touchInfo.CountMinusTwo.Position.y,
                  touchInfo.LastData.Position.x - touchInfo.CountMinusTwo.Position.x));
                // A move that leaves its sector is split rather than counted: any segment of
                // nonzero length outside 45 to 135 ends this touch.
                if (!(angle > 45 && angle < 135))
                {
                    if (Vector2.Distance(touchInfo.LastData.Position, touchInfo.CountMinusTwo.Position) > float.Epsilon)
                    {
                        Debug.Log("UpMove Ended With:" + angle);
                        // CutTouchInfo force-ends this touch, so ProcessTouches then removes it
                        // and reports it as ended. A new TouchInfo for the same finger begins at
                        // the second-to-last sample and holds the last one, reset to the waiting
                        // tag.
                        TouchInfo newInfo = CutTouchInfo(touchInfo, 2);
                        newInfo.Tag = INPUT_TAG_CLASSIFICATION_WAITING;
                        newInfo.ProcessTag = INPUT_TAG_CLASSIFICATION_WAITING;
                    }
                }
            }
            else if (touchInfo.Tag == INPUT_TAG_DOWN_MOVE)
            {
                angle = NormalizeAngleInDegree(Mathf.Rad2Deg * Mathf.Atan2(
                 touchInfo.LastData.Position.y - touchInfo.CountMinusTwo.Position.y,
                 touchInfo.LastData.Position.x - touchInfo.CountMinusTwo.Position.x));
                // Mirrors the up-move split for the 225 to 315 sector.
                if (!(angle > 225 && angle < 315))
                {
                    if (Vector2.Distance(touchInfo.LastData.Position, touchInfo.CountMinusTwo.Position) > float.Epsilon)
                    {
                        TouchInfo newInfo = CutTouchInfo(touchInfo, 2);
                        newInfo.Tag = INPUT_TAG_CLASSIFICATION_WAITING;
                        newInfo.ProcessTag = INPUT_TAG_CLASSIFICATION_WAITING;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only validated samples of an existing touch reach here; a touch's first sample raises just
    /// the began hook, so classification starts with the second sample.
    /// </summary>
    protected override void DoTouchUpdate(TouchInputManager.TouchInfo touchInfo, TouchInputManager.TouchData touchData, float currentTime)
    {
        Classify(touchInfo, currentTime);
    }
    protected override void AccelerometerUpdate()
    {
        AccelerationInput();
    }
    /// <summary>
    /// Touches that ended during the current pass: created in DoAwake, cleared in
    /// DoBeforeProcessTouches, filled by DoTouchEnded and read by DoAfterProcessTouches.
    /// </summary>
    private List<TouchInfo> EndedTouchInfosInThisCycles;
    protected override void DoTouchEnded(TouchInputManager.TouchInfo touchInfo, float currentTime)
    {
        EndedTouchInfosInThisCycles.Add(touchInfo);
    }
    protected override void DoBeforeProcessTouches()
    {
        EndedTouchInfosInThisCycles.Clear();
    }

    protected override void DoAfterProcessTouches()
    {
        // Gestures are reported only while two or fewer touches are still tracked after this pass.
        if (TouchInfos.Count <= 2)
        {
            if (EndedTouchInfosInThisCycles.Count > 0)
            {
                TouchInputManager.TouchInfo turnInfo = null;
                TouchInputManager.TouchInfo moveInfo = null;
                // Picks the first ended touch, in the order they ended, that is tagged as a turn
                // or a move; the loop stops at whichever kind comes first, so at most one event is
                // raised per pass.
                foreach (TouchInputManager.TouchInfo touchInfo in EndedTouchInfosInThisCycles)
                {
                    if (touchInfo.Tag == INPUT_TAG_LEFT_TURN ||
                        touchInfo.Tag == INPUT_TAG_RIGHT_TURN)
                    {
                        turnInfo = touchInfo;
                        break;
                    }
                    else if (touchInfo.Tag == INPUT_TAG_UP_MOVE ||
                        touchInfo.Tag == INPUT_TAG_DOWN_MOVE)
                    {
                        moveInfo = touchInfo;
                        break;
                    }
                }
                if (turnInfo != null)
                {
                    // Count is at least 1 because every TouchInfo is built with one sample, so the
                    // division is defined.
                    float validRate = (float)turnInfo.Counter / turnInfo.Count;
                    if (validRate <= TurnValidationRatio)
                    {
                        if (Turn != null)
                        {
                            Turn(turnInfo, turnInfo.FirstData, turnInfo.LastData);
                        }
                    }
                }
                else if (moveInfo != null)
                {
                    float validRate = (float)moveInfo.Counter / moveInfo.Count;
                    // Moves use a fixed 0.2 ratio rather than TurnValidationRatio.
                    if (validRate <= 0.2f)
                    {
                        if (Move != null)
                        {
                            Move(moveInfo, moveInfo.FirstData, moveInfo.LastData);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Called from the base OnAwake; the list must exist before the first update, and the empty
    /// handlers give each event a listener.
    /// </summary>
    protected override void DoAwake()
    {
        EndedTouchInfosInThisCycles = new List<TouchInfo>();
        Turn += new TurnEventHandler(SuperCanInputManager_Turn);
        Move += new MoveEventHandler(SuperCanInputManager_Move);
        Acceleration += new AccelerationHandler(SuperCanInputManager_Acceleration);
    }

    void SuperCanInputManager_Turn(TouchInputManager.TouchInfo touchInfo, TouchInputManager.TouchData firstTouchData, TouchInputManager.TouchData lastTouchData)
    {
    }
    void SuperCanInputManager_Move(TouchInputManager.TouchInfo touchInfo, TouchInputManager.TouchData firstTouchData, TouchInputManager.TouchData lastTouchData)
    {
    }
    void SuperCanInputManager_Acceleration(float acceleration)
    {
    }
}

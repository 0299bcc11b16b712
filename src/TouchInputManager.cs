/*
 * Keeps a sample history for each finger on the screen and turns Unity's per-frame touch list into
 * began, updated and ended callbacks. On each update, ProcessTouches matches every current touch
 * to a TouchInfo by finger id, appends a TouchData sample through TouchInfo.Add, and calls the
 * virtual Do* hook before raising the matching event. Touches that end, or that stop appearing in
 * the input, are force-ended, removed from TouchInfos and reported as ended. Subclasses hook in
 * around each pass through DoBeforeProcessTouches and DoAfterProcessTouches, and
 * AccelerometerUpdate runs after the touches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TouchInputManager : PausableUpdateMB
{
    public delegate void TouchEventHandler(object sender, TouchEventArgs e);

    public event TouchEventHandler TouchBegan;
    public event TouchEventHandler TouchUpdated;
    public event TouchEventHandler TouchEnded;

    /// <summary>
    /// One sample of a touch: Time is the frame time, StartNormalizedTime the time since the first
    /// sample and PreviousNormalizedTime the time since the sample before; Phase is the phase as
    /// stored after remapping, SendedPhase the phase as received.
    /// </summary>
    public struct TouchData
    {
        public float Time;
        public float StartNormalizedTime;
        public float PreviousNormalizedTime;
        public Vector2 Position;
        public TouchPhase Phase;
        public TouchPhase SendedPhase;

        public TouchData(Vector2 position, TouchPhase phase, TouchPhase sendedPhase, float time, float startNormalizedTime, float previousNormalizedTime)
        {
            Position = position;
            Phase = phase;
            SendedPhase = sendedPhase;
            Time = time;
            StartNormalizedTime = startNormalizedTime;
            PreviousNormalizedTime = previousNormalizedTime;
        }
    }

    /// <summary>
    /// Result of TouchInfo.Add; Validated is false only when the touch had already ended and
    /// nothing was stored.
    /// </summary>
    public struct TouchDataResult
    {
        public TouchData Data;
        public bool Validated;

        public TouchDataResult(Vector2 position, TouchPhase phase, TouchPhase sendedPhase, float time, float startNormalizedTime, float previousNormalizedTime)
        {
            Data = new TouchData(position, phase, sendedPhase, time, startNormalizedTime, previousNormalizedTime);
            Validated = true;
        }
    }

    public class TouchEventArgs : System.EventArgs
    {
        public TouchEventArgs(TouchInfo info)
        {
            Info = info;
        }
        public TouchInfo Info
        {
            get;
            protected set;
        }
    }

    /// <summary>
    /// Shifts an angle by whole turns into [0, 360]: -90 becomes 270, 450 becomes 90, and exactly
    /// 360 stays 360. Atan2 results in degrees lie in [-180, 180], so at most one step runs for
    /// them.
    /// </summary>
    public static float NormalizeAngleInDegree(float angle)
    {
        float normAngle = angle;
        if (normAngle < 0)
        {
            for (; normAngle < 0; normAngle += 360)
            { }
        }
        else if (normAngle > 360)
        {
            for (; normAngle > 360; normAngle -= 360)
            { }
        }
        return normAngle;
    }

    /// <summary>
    /// Sample history and gesture state of one finger; the list always holds at least the first
    /// sample, so FirstData and LastData are in range.
    /// </summary>
    public class TouchInfo
    {
        protected List<TouchData> Datas;
        public int Tag;
        public int ProcessTag;
        public int Counter;
        
        /// <summary>
        /// The first sample is stored as Began whatever phase the input reported, which is kept in
        /// SendedPhase, with both relative times 0.
        /// </summary>
        public TouchInfo(int fingerId, Vector2 position, float time, TouchPhase sendedPhase)
        {
            Datas = new List<TouchData>();
            Datas.Add(new TouchData(position,
                                TouchPhase.Began, sendedPhase, time, 0, 0));
            FingerId = fingerId;
            Ended = false;
            Tag = 0;
            ProcessTag = 0;
            Counter = 0;
            Cutted = false;
        }
        public bool Cutted { get; set; }
        public int Count
        {
            get
            {
                return Datas.Count;
            }
        }
        public TouchData this[int index]
        {
            get
            {
                return Datas[index];
            }
        }
        public int FingerId
        {
            get;
            protected set;
        }
        public TouchData LastData
        {
            get
            {
                return Datas[(Datas.Count - 1)];
            }
        }
        public TouchData FirstData
        {
            get
            {
                return Datas[0];
            }
        }
        /// <summary>
        /// Second-to-last sample; needs at least two samples, or the index is out of range.
        /// </summary>
        public TouchData CountMinusTwo
        {
            get
            {
                return Datas[(Datas.Count - 2)];
            }
        }
        public bool Visited
        {
            get;
            set;
        }
        public float LifeTime
        {
            get
            {
                return (this.LastData.Time - this.FirstData.Time);
            }
        }
        public bool Ended
        {
            get;
            protected set;
        }

        /// <summary>
        /// True when every sample after the first lies within radius of the first sample's
        /// position; a touch with one sample gives true.
        /// </summary>
        public bool IsContainedByACircle(float radius)
        {
            bool contains = true;
            for (int i = 1; i < Datas.Count; i++)
            {
                if (!(ContainsPoint(radius, Datas[i].Position)))
                {
                    contains = false;
                    break;
                }
            }
            return contains;
        }
        public bool ContainsPoint(float radius, Vector2 position)
        {
            float dist = Vector2.Distance(Datas[0].Position, position);
            return (dist <= radius);
        }

        /// <summary>
        /// Appends one sample and returns it; an ended touch takes nothing and returns Validated
        /// false. Ended and Canceled are both stored as Ended and end the touch, Moved and
        /// Stationary are stored as they come, and any other phase, such as a repeated Began,
        /// becomes Moved or Stationary depending on whether the position changed.
        /// </summary>
        public TouchDataResult Add(Vector2 position, TouchPhase phase, float time)
        {
            TouchDataResult data;
            if (!(Ended))
            {
                if ((phase == TouchPhase.Ended) ||
                    (phase == TouchPhase.Canceled))
                {
                    // Relative times are computed before the sample is added; e.g. first at 1.0,
                    // last at 1.5, now 1.6 gives 0.6 and 0.1.
                    data = new TouchDataResult(position, TouchPhase.Ended, phase, time, time - FirstData.Time, time - LastData.Time);
                    Datas.Add(data.Data);
                    Ended = true;
                }
                else if ((phase == TouchPhase.Moved) ||
                         (phase == TouchPhase.Stationary))
                {
                    data = new TouchDataResult(position, phase, phase, time, time - FirstData.Time, time - LastData.Time);
                    Datas.Add(data.Data);
                }
                else
                {
                    TouchData lastData = Datas[(Datas.Count - 1)];
                    float dist = Vector2.Distance(position, lastData.Position);
                    // float.Epsilon is the smallest positive float, so any change in position
                    // counts as movement.
                    if (dist > float.Epsilon)
                    {
                        data = new TouchDataResult(position, TouchPhase.Moved, phase, time, time - FirstData.Time, time - LastData.Time);
                        Datas.Add(data.Data);
                    }
                    else
                    {
                        data = new TouchDataResult(position, TouchPhase.Stationary, phase, time, time - FirstData.Time, time - LastData.Time);
                        Datas.Add(data.Data);
                    }
                }
            }
            else
            {
                data = new TouchDataResult();
                data.Validated = false;
            }
            return data;
        }
        /// <summary>
        /// Closes a touch missing from the input by repeating its last position as a Moved sample
        /// with SendedPhase Canceled, then ending it.
        /// </summary>
        public void ForceEnd(float time)
        {
            Datas.Add(new TouchData(LastData.Position, TouchPhase.Moved, TouchPhase.Canceled, time, time - FirstData.Time, time - LastData.Time));
            ForceEnd();
        }
        /// <summary>
        /// Ends without adding a sample, as CutTouchInfo does.
        /// </summary>
        public void ForceEnd()
        {
            Ended = true;
        }
    }

    public List<TouchInfo> TouchInfos;
    protected virtual void DoTouchBegan(TouchInfo touchInfo, float currentTime) { }
    /// <summary>
    /// The subclass hook runs before the public event, so subscribers see any state it set; update
    /// and ended follow the same order.
    /// </summary>
    protected void OnTouchBegan(TouchInfo touchInfo, float currentTime)
    {
        DoTouchBegan(touchInfo, currentTime);
        if (TouchBegan != null)
        {
            TouchBegan(this, new TouchEventArgs(touchInfo));
        }
    }
    /// <summary>
    /// Ends the touch, flags it Cutted, and copies its last count samples into a new TouchInfo with
    /// the same finger id, which is added to TouchInfos. The new one begins at sample Count -
    /// count, and the samples after it are added as Moved; for Count 5 and count 2, cutIndex is 3,
    /// so it holds samples 3 and 4. count must lie between 1 and Count.
    /// </summary>
    protected TouchInfo CutTouchInfo(TouchInfo touchInfo, int count)
    {
        int cutIndex = (touchInfo.Count - count);
        TouchData cutData = touchInfo[cutIndex];
        touchInfo.ForceEnd();
        touchInfo.Cutted = true;
        TouchInfo newInfo = new TouchInfo(touchInfo.FingerId, cutData.Position, cutData.Time, TouchPhase.Began);
        TouchInfos.Add(newInfo);
        for (int i = (cutIndex + 1); i < touchInfo.Count; i++)
        {
            newInfo.Add(touchInfo[i].Position, TouchPhase.Moved, touchInfo[i].Time);
        }
        return newInfo;
    }
    protected void OnTouchUpdate(TouchInfo touchInfo, TouchData touchData, float currentTime)
    {
        DoTouchUpdate(touchInfo, touchData, currentTime);
        if (TouchUpdated != null)
        {
            TouchUpdated(this, new TouchEventArgs(touchInfo));
        }
    }
    protected virtual void DoTouchUpdate(TouchInfo touchInfo, TouchData touchData, float currentTime) { }
    protected void OnTouchEnded(TouchInfo touchInfo, float currentTime)
    {
        DoTouchEnded(touchInfo, currentTime);
        if (TouchEnded != null)
        {
            TouchEnded(this, new TouchEventArgs(touchInfo));
        }
    }
    protected virtual void DoTouchEnded(TouchInfo touchInfo, float currentTime) { }
    protected void OnInvalidTouchData(TouchInfo touchInfo, float currentTime)
    {
        DoInvalidTouchData(touchInfo, currentTime);
    }
    protected virtual void DoInvalidTouchData(TouchInfo touchInfo, float currentTime) { }
    /// <summary>
    /// First TouchInfo with the finger id, or null.
    /// </summary>
    protected static TouchInfo GetTouchByFingerId(List<TouchInfo> touchInfos, int fingerId)
    {
        TouchInfo tInfo = null;
        for (int i = 0; i < touchInfos.Count; i++)
        {
            if (touchInfos[i].FingerId == fingerId)
            {
                tInfo = touchInfos[i];
                break;
            }
        }

        return tInfo;
    }
    protected static void SetVisited(List<TouchInfo> touchInfos, bool visited)
    {
        for (int i = 0; i < touchInfos.Count; i++)
        {
            touchInfos[i].Visited = visited;
        }
    }
    protected virtual void DoAfterProcessTouches() { }
    protected virtual void DoBeforeProcessTouches() { }
    /// <summary>
    /// The before hook runs first, then each touch, then a sweep for touches not seen, then the
    /// after hook, all with one Time.time value.
    /// </summary>
    private void ProcessTouches()
    {
        DoBeforeProcessTouches();
        float currentTime = Time.time;
        // Visited marks which TouchInfos matched a touch this frame; the sweep below force-ends
        // the rest.
        SetVisited(TouchInfos, false);
        for (int i = 0; i < Input.touches.Length; i++)
        {
            Touch touch = Input.touches[i];
            TouchInfo touchInfo = GetTouchByFingerId(TouchInfos, touch.fingerId);
            // A finger without history gets a TouchInfo and only the began notification; its first
            // update comes with the next sample.
            if (touchInfo == null)
            {
                touchInfo = new TouchInfo(touch.fingerId, touch.position, currentTime, touch.phase);
                touchInfo.Visited = true;
                TouchInfos.Add(touchInfo);
                OnTouchBegan(touchInfo, currentTime);
            }
            else
            {
                touchInfo.Visited = true;
                TouchDataResult result = touchInfo.Add(touch.position, touch.phase, currentTime);
                if (result.Validated)
                {
                    OnTouchUpdate(touchInfo, result.Data, currentTime);
                }
                else
                {
                    // Reached when the touch had already ended before this sample.
                    DoInvalidTouchData(touchInfo, currentTime);
                }
            }
            // A touch that ended this frame is removed and reported at once, so the sweep below no
            // longer sees it.
            if (touchInfo.Ended)
            {
                TouchInfos.Remove(touchInfo);
                OnTouchEnded(touchInfo, currentTime);
            }
        }
        // Runs backwards so RemoveAt does not shift entries still to be checked.
        for (int i = (TouchInfos.Count - 1); i >= 0; i--)
        {
            if (!TouchInfos[i].Visited)
            {
                // A touch missing from Input.touches is closed with a Canceled sample at its last
                // position.
                TouchInfos[i].ForceEnd(currentTime);
            }
            if (TouchInfos[i].Ended)
            {
                TouchInfo ti = TouchInfos[i];
                TouchInfos.RemoveAt(i);
                OnTouchEnded(ti, currentTime);
            }
        }
        DoAfterProcessTouches();
    }
    /// <summary>
    /// TouchInfos is created before DoAwake so subclasses can rely on it there and in the first
    /// update.
    /// </summary>
    protected override void OnAwake()
    {
        TouchInfos = new List<TouchInfo>();
        DoAwake();
    }
    protected virtual void DoAwake() { }
    public void Start()
    {
        DoStart();
    }
    protected virtual void DoStart() { }
    protected override void OnUpdate(float deltaTime)
    {
        ProcessTouches();
        AccelerometerUpdate();
    }
    protected virtual void AccelerometerUpdate() { }
}

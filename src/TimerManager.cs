/*
 * Schedules delayed and repeating callbacks on frame time. AddTimeEvent wraps a callback in a
 * TimerData with a fresh ID and starts ticking. Each Update, OnTick advances the timers that are
 * neither paused nor flagged Delete, drops the flagged ones, and stops once the list is empty.
 * Remove, pause and resume only flip flags on the timer found by ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimerManager : MonoBehaviour
{
    private int _IdentityID = 1000;
    private List<TimerData> _TimeList = new List<TimerData>();
    private bool _Timing = false;
    public static TimerManager Instance { get; private set; }
    private int NextID
    {
        get
        {
            // Post-increment, so the first timer gets 1000 and the next 1001.
            return _IdentityID++;
        }
    }

    private void Awake()
    {
        // The first instance to wake stays the singleton. A later one still ticks its own list but
        // cannot be reached through Instance.
        if (Instance) return;
        Instance = this;
    }

    private void Update()
    {
        OnTick(Time.deltaTime);
    }

    /// <summary>
    /// With loop set, the timer refires every loopTime seconds until it is removed. A loopTime of 0
    /// fires it on every frame after the first firing. Without loop it fires once.
    /// </summary>
    public int AddTimeEvent(System.Action callBack, float leftTime, bool loop = false, float loopTime = 0)
    {
        var data = new TimerData(NextID, leftTime, callBack, loop, loopTime);
        _TimeList.Add(data);
        StartTime();
        return data.ID;
    }

    /// <summary>
    /// LeftTime is not refilled after firing and stays at or below zero. With leftTime 1 and
    /// loopTick 3, the callback fires at about 1 s and on the next two frames, then the timer is
    /// deleted.
    /// </summary>
    public int AddTimeEvent(System.Action callBack, float leftTime, int loopTick)
    {
        var data = new TimerData(NextID, leftTime, callBack, loopTick);
        _TimeList.Add(data);
        StartTime();
        return data.ID;
    }

    public bool RemoveTimerEvent(int id)
    {
        var timer = _TimeList.Find(t => t.ID == id);

        if (timer != null)
        {
            timer.RemoveTimer();
            return true;
        }
        return false;
    }

    public void RemoveAllTimerEvent()
    {
        _TimeList.Clear();
    }

    public bool PauseTimerEvent(int id)
    {
        var timer = _TimeList.Find(t => t.ID == id);
        if (timer != null)
        {
            timer.PauseTimer();
            return true;
        }
        return false;
    }

    public bool ResumeTimerEvent(int id)
    {
        var timer = _TimeList.Find(t => t.ID == id);
        if (timer != null)
        {
            timer.ResumeTimer();
            return true;
        }
        return false;
    }

    public void StartTime()
    {
        _Timing = true;
    }

    private void OnTick(float deltaTime)
    {
        if (_Timing)
        {
            // Count is re-read on each pass, so a timer added from a callback is ticked in the
            // same frame.
            for (int i = 0; i < _TimeList.Count; ++i)
            {
                var time = _TimeList[i];
                if (!time.Delete && !time.Pause)
                {
                    time.Tick(deltaTime);
                }
            }

            // Runs backwards so that RemoveAt does not shift entries not yet checked.
            for (int i = _TimeList.Count - 1; i >= 0; --i)
            {
                if (_TimeList[i].Delete)
                    _TimeList.RemoveAt(i);
            }
            if (_TimeList.Count == 0)
                _Timing = false;
        }
    }
}

public class TimerData
{
    public int ID { get; private set; }
    public bool Pause { get; set; }
    /// <summary>
    /// 在Update中删除，在循环中RemoveEvent()不会起作用
    /// </summary>
    public bool Delete { get; set; }
    public bool Loop { get; private set; }
    public float LeftTime { get; private set; }
    public float LoopTime { get; private set; }
    public int LoopTick { get; private set; }
    public System.Action callBack;

    public TimerData(int id, float timeLeft, System.Action callBack, bool loop = false, float loopTime = 0)
    {
        ID = id;
        LeftTime = timeLeft;
        Loop = loop;
        LoopTime = loopTime;
        this.callBack = callBack;
    }

    public TimerData(int id, float timerLeft, System.Action callBack, int loopTick)
    {
        ID = id;
        LeftTime = timerLeft;
        LoopTick = loopTick;
        this.callBack = callBack;
    }

    public void Tick(float interval)
    {
        LeftTime -= interval;
        if (LeftTime <= 0)
        {
            callBack.Invoke();
            // For timers without a tick count, LoopTick starts at 0 and drops to -1 here.
            // Non-looping ones are then marked for deletion after one firing.
            LoopTick--;
            if (Loop)
            {
                LeftTime = LoopTime;
            }
            else if (LoopTick <= 0)
            {
                Delete = true;
            }
        }
    }

    public void PauseTimer()
    {
        Pause = true;
    }

    public void ResumeTimer()
    {
        Pause = false;
    }

    public void RemoveTimer()
    {
        Delete = true;
    }
}

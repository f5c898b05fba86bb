/*
 * Records the id of each timer this component starts through TimerManager, so it can cancel one or
 * all of them. OnDestroy cancels every id still recorded.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimerComponent : MonoBehaviour
{
    private Dictionary<int, bool> timerHandler = new Dictionary<int, bool>();

    public int DelayTime(float delay, Core.CallBack<float> cb, bool ignoreScale = true)
    {
        int id = 0;
        id = Core.TimerManager.AddTimer(delay, (float interval) =>
        {
            // A delay removes its own id before calling back, so StopTime on a delay that has
            // already fired does nothing.
            this.timerHandler.Remove(id);
            cb(interval);
        }, true, ignoreScale);
        this.timerHandler.Add(id, true);
        return id;
    }

    public int UpdateTime(float delay, Core.CallBack<float> cb, bool ignoreScale = true)
    {
        int id = Core.TimerManager.AddTimer(delay, cb, false, ignoreScale);
        this.timerHandler.Add(id, true);
        return id;
    }

    public void StopTime(int id)
    {
        // Ids not recorded by this component are ignored.
        if (this.timerHandler.ContainsKey(id))
        {
            Core.TimerManager.Remove(id);
            this.timerHandler.Remove(id);
        }
    }

    public void StopAllTime()
    {
        foreach (var timer in this.timerHandler)
        {
            Core.TimerManager.Remove(timer.Key);
        }
        this.timerHandler.Clear();
    }

    protected virtual void OnDestroy()
    {
        this.StopAllTime();
    }
}

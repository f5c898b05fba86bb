/*
 * Keeps daily state values through State. After each change it sends DailyStateUpdate with the
 * changed key, and DailyStateReset when everything is cleared.
 */
using System;
using Core;

public class DailyState : State
{
    public DailyState(int defaultLen = 10) : base(defaultLen)
    {
    }
    
    public override void SetState(int key, int value)
    {
        base.SetState(key, value);
        CMDCenter.DispatchCmd("DailyStateUpdate", new System.Object[] { key });
    }

    public override void ClearKey(int key)
    {
        base.ClearKey(key);
        // The update is sent even when the key was absent and nothing was removed.
        CMDCenter.DispatchCmd("DailyStateUpdate", new System.Object[] { key });
    }

    public override void Clear()
    {
        base.Clear();
        // State.BytesRead calls Clear first, so each full load also sends DailyStateReset.
        CMDCenter.DispatchCmd("DailyStateReset");
    }
}

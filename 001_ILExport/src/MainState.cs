/*
 * Main state store that sends MainStateUpdate with the key after each set or removal, and can
 * raise a fixed pair of counters by one.
 */
using System;
using Core;

public class MainState : State
{
    public MainState(int defaultLen = 10) : base(defaultLen)
    {
    }

    public override void SetState(int key, int value)
    {
        base.SetState(key, value);
        CMDCenter.DispatchCmd("MainStateUpdate", new System.Object[] { key });
    }

    public override void ClearKey(int key)
    {
        base.ClearKey(key);
        CMDCenter.DispatchCmd("MainStateUpdate", new System.Object[] { key });
    }

    public void UpdateDay()
    {
        int[] states = {
            114,
            142 };
        foreach (var state in states)
        {
            // This calls base.SetState directly, so these increments send no MainStateUpdate. A
            // missing key reads as 0 and becomes 1.
            base.SetState(state, this.GetState(state) + 1);
        }
    }
}

/*
 * Seven-day target whose value is main state 142.
 */
using UnityEngine;

public class SevenDaysTotalLoginTarget : SevenDaysTarget
{
    public static string[] Cmds = new string[] { "MainStateUpdate" };

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override bool UpdateEvent(string cmd, object[] args)
    {
        // MainStateUpdate events for any other state id are rejected before the base handling
        // runs.
        if (cmd == "MainStateUpdate" && ((int)args[0]) != 142)
            return false;

        return base.UpdateEvent(cmd, args);
    }

    public override void InitTarget()
    {
        value = Player.Instance.MainState.GetState(142);

        base.InitTarget();
    }
}

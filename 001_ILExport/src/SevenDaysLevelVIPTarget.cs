/*
 * Seven-day target whose value is the player's current VIP level, watched through VIP_LEVELUP.
 */
using UnityEngine;

public class SevenDaysLevelVIPTarget : SevenDaysTarget
{
    private static string[] Cmds = new string[] { "VIP_LEVELUP" };

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitTarget()
    {
        value = Player.Instance.VIPLevel;

        base.InitTarget();
    }
}

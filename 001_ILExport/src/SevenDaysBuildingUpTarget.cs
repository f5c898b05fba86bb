/*
 * Seven-day target whose value is the highest level among the building sids in subData, recomputed
 * when a building finishes by either command.
 */
using UnityEngine;

public class SevenDaysBuildingUpTarget : SevenDaysTarget
{
    public static string[] Cmds = new string[] { "Building_BuildComplete", "Building_BuildCompleteByCoin" };

    protected readonly int[] subData = null;

    public override string[] GetCmds()
    {
        return Cmds;
    }
    public override void InitTarget()
    {
        value = 0;
        
        // An empty subData leaves the value at 0.
        foreach (int sid in subData)
        {
            int level = Player.Instance.City.GetBuildingBySid((ushort)sid).Level;
            if (level > value)
                value = level;
        }

        base.InitTarget();
    }

}

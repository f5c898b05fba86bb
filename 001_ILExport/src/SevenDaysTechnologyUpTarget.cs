/*
 * Seven-day target taking the highest level among the technologies listed in subData, re-evaluated
 * on technology completion; an empty list leaves it at 0.
 */
using UnityEngine;

public class SevenDaysTechnologyUpTarget : SevenDaysTarget
{
    private static string[] Cmds = new string[] { "Tecnology_Complete" };

    protected int[] subData = null;

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitTarget()
    {
        value = 0;

        foreach(int sid in subData)
        {
            int level = Player.Instance.TecMgr.GetTechnology((ushort)sid).Level;
            if (level > value)
                value = level;
        }

        base.InitTarget();
    }
}

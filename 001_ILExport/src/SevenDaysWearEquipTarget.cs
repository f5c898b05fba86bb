/*
 * Seven-day target counting equipment worn across all heroes by summing each hero's EquipCount,
 * recounted after equipment removal or update commands.
 */
using UnityEngine;
using System.Collections.Generic;

public class SevenDaysWearEquipTarget : SevenDaysTarget {

    private static string[] Cmds = new string[] { "EquipMgr_Remove", "Equip_Update" };

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitTarget()
    {
        List<Hero> heroList = Player.Instance.HeroMgr.GetHeroList();
        value = 0;
        foreach(Hero hero in heroList)
        {
            value += hero.EquipCount;
        }

        base.InitTarget();
    }

}

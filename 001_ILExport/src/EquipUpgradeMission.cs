/*
 * An equipment mission that counts pieces at or above level t_subData, optionally limited to
 * rating t_subData2, across the equipment list and the gear every hero wears.
 */
using System.Collections.Generic;

public class EquipUpgradeMission : Mission
{
    /// <summary>
    /// 需要的装备品质，默认为0
    /// </summary>
    private readonly int t_subData2 = 0;

    private readonly static string[] Cmds = new string[]
    {
        /// <summary>
        /// 装备更新
        /// </summary>
        "Equip_Update",
        /// <summary>
        /// 装备销毁
        /// </summary>
        "EquipMgr_Remove" ,
        /// <summary>
        /// 装备强化成功
        /// </summary>
        "EquipMgr_Upgrade"
    };

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        // 装备提升
        value = 0;
        // Copied into a new list, so adding worn gear below leaves the list from EquipMgr
        // untouched.
        List<HeroEquip> equipList = new List<HeroEquip>(Player.Instance.EquipMgr.GetEquipList());

        // 玩家拥有的英雄装备
        List<Hero> heroList = Player.Instance.HeroMgr.GetHeroList();
        foreach (Hero hero in heroList)
        {
            // Checks hero slots 0 to 4; an empty slot returns null and is skipped.
            for (byte i = 0; i < 5; ++i)
            {
                HeroEquip equip = hero.GetHeroEquip(i);
                if (equip != null)
                {
                    equipList.Add(equip);
                }
            }
        }

        foreach (HeroEquip equip in equipList)
        {
            // A t_subData2 of 0 accepts any rating. Example: with t_subData 5, pieces at levels 3,
            // 5 and 7 give value 2.
            if ((t_subData2 == 0 || t_subData2 == equip.t_rating) && equip.Level >= t_subData)
            {
                value += 1;
            }
        }
    }
}

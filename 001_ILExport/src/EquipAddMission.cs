/*
 * An equipment mission whose progress is the number of distinct equipment sids the player owns,
 * counting gear worn by heroes and gear in the equipment manager's list; InitMission recounts from
 * zero.
 */
using System.Collections.Generic;

public class EquipAddMission : Mission
{
    private readonly static string[] Cmds = new string[]
    {
        /// <summary>
        /// 装备更新，可以判断装备sid是否满足条件
        /// </summary>
        "Equip_Update",
        /// <summary>
        /// 装备销毁，需要判断装备剩余数量是否为0
        /// </summary>
        "EquipMgr_Remove",
        "EquipMgr_Remove"
    };

    public override string[] GetCmds()
    {
        return Cmds;
    }

    public override void InitMission()
    {
        value = 0;

        List<Hero> heroList = Player.Instance.HeroMgr.GetHeroList();
        // Used as a set of sids, and its values are never read. Example: heroes wearing sids 10,
        // 10 and 12, plus a bag holding 12 and 15, give value 3.
        Dictionary<ushort, ushort> equips = new Dictionary<ushort, ushort>();
        foreach (Hero hero in heroList)
        {
            List<HeroEquip> heroEquips = hero.GetEquips();
            foreach (HeroEquip equip in heroEquips)
            {
                if (!equips.ContainsKey(equip.Sid))
                {
                    equips.Add(equip.Sid, 0);
                }
            }
        }
        List<HeroEquip> playerEquips = Player.Instance.EquipMgr.GetEquipList();
        foreach (HeroEquip equip in playerEquips)
        {
            if (!equips.ContainsKey(equip.Sid))
            {
                equips.Add(equip.Sid, 0);
            }
        }
        value = equips.Count;
    }
}

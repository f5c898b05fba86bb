/*
 * Builds one side's army from a network byte stream and answers the battle loop's questions about
 * its troops. The constructor reads the army name, then the hero entries, then exactly three troop
 * records in stream order FireLock, Cavalry, Cannon, and keys them by troop type. The other
 * methods filter that dictionary by liveness, range type, board location or a fixed cannon target
 * order. They also pass morale changes on to living troops only.
 */
using Core;
using System;
using System.Collections.Generic;

public class BattleArmyData
{
    private Dictionary<BattleEnumManager.TroopEnum, BattleTroopData> armyTroopDy;

    /// <summary>
    /// 阵营
    /// </summary>
    private BattleEnumManager.CampEnum camp;
    /// <summary>
    /// 将领
    /// </summary>
    private List<ushort> heroSidList;
    private string armyName;

    /// <summary>
    /// 火炮的射击顺序为骑兵，火枪，火炮
    /// </summary>
    private BattleEnumManager.TroopEnum[] CannonAttackSort;

    public BattleArmyData(BattleEnumManager.CampEnum value, ByteArray data)
    {
        camp = value;
        
        armyName = data.ReadUTF8();

        // A name that contains "##" is treated as a language key and passed through
        // Language.Trans; any other name is used as read.
        int indexNum = armyName.IndexOf("##");
        if (indexNum > -1)
        {
            armyName = Language.Trans(armyName);
        }
        
        //武将
        heroSidList = new List<ushort>();

        sbyte heroCount = data.ReadInt8();

        // Each pass reads a ushort sid and then two single bytes, in that order, and keeps only
        // the sid; the reads must stay aligned because the troop records follow in the same
        // stream.
        for (int i = 0; i < heroCount; i += 3)
        {
            heroSidList.Add(data.ReadUInt16());

            byte favor = data.ReadUInt8();
            byte ability = data.ReadUInt8();
        }

        armyTroopDy = new Dictionary<BattleEnumManager.TroopEnum, BattleTroopData>();


        // All troops of this army share this one route array, and a troop's location is
        // route[locationIndex]. An attacker therefore starts at position 0 and moves upward, while
        // a defender starts at 2 and moves downward.
        int[] route;

        if (camp == BattleEnumManager.CampEnum.Attacker)
            route = new int[] { 0, 1, 2 };
        else
            route = new int[] { 2, 1, 0 };


        //进攻方从左到右，防守方从右到左
        BattleEnumManager.TroopEnum[] ttypes =
        {
            BattleEnumManager.TroopEnum.FireLock, BattleEnumManager.TroopEnum.Cavalry,
            BattleEnumManager.TroopEnum.Cannon
        };


        // This loop must follow the stream order, because each BattleTroopData constructor reads
        // its own fixed-size record from data.
        for (int i = 0; i < ttypes.Length; i++)
        {
            BattleTroopData troop = new BattleTroopData(data, ttypes[i], route);
            armyTroopDy.Add(ttypes[i], troop);
        }

        CannonAttackSort = new BattleEnumManager.TroopEnum[] { 
            BattleEnumManager.TroopEnum.Cavalry, 
            BattleEnumManager.TroopEnum.FireLock, 
            BattleEnumManager.TroopEnum.Cannon};
    }

    /// <summary>
    /// 根据兵种类型获取对应的兵力
    /// </summary>
    /// <param name="troopType"></param>
    /// <returns></returns>
    public BattleTroopData GetTroopByType(BattleEnumManager.TroopEnum troopType)
    {
        return armyTroopDy[troopType];
    }

    /// <summary>
    /// 获取此方存活的部队
    /// </summary>
    /// <returns></returns>
    public List<BattleTroopData> GetSurviveTroops()
    {
        List<BattleTroopData> list = new List<BattleTroopData>();
        foreach (BattleTroopData data in armyTroopDy.Values)
        {
            if(data.IsAlive())
                list.Add(data);
        }
        return list;
    }

    /// <summary>
    /// 获取火炮攻击的目标,目标顺序为骑兵，火枪，火炮
    /// </summary>
    /// <returns></returns>
    public List<BattleTroopData> GetCannonAttackTarget()
    {
        List<BattleTroopData> list = new List<BattleTroopData>();
        
        for (int i = 0; i < CannonAttackSort.Length; i++)
        {
            BattleEnumManager.TroopEnum troop = CannonAttackSort[i];
            // All three types are added in the constructor, so the lookup finds an entry. Dead
            // troops are left out, so the list is empty once all three are wiped out.
            BattleTroopData data = armyTroopDy[troop];
            if (data != null && data.IsAlive())
            {
                list.Add(data);
            }
        }

        return list;
    }

    /// <summary>
    /// 此方部队士气增加
    /// </summary>
    /// <param name="value"></param>
    public void TroopsAddMorale(int value)
    {
        foreach (BattleTroopData troop in armyTroopDy.Values)
        {
            if (troop.IsAlive())
                troop.IncrMorale(value);
        }
    }

    /// <summary>
    /// 此方部队士气减少
    /// </summary>
    /// <param name="value"></param>
    public void TroopsDecrMorale(int value)
    {
        foreach (BattleTroopData troop in armyTroopDy.Values)
        {
            if (troop.IsAlive()) 
                troop.DecrMorale(value);
        }
    }

    /// <summary>
    /// 获取对应攻击范围的存活部队
    /// </summary>
    public List<BattleTroopData> GetTroopsByRange(BattleEnumManager.RangeEnum rangeEnum)
    {
        List<BattleTroopData> troopList = new List<BattleTroopData>();

        foreach(BattleTroopData data in armyTroopDy.Values)
        {
            // Each troop type maps to one range type, so at most one living troop matches any
            // RangeEnum value.
            if (data.IsAlive() && data.RangeType == rangeEnum)
                troopList.Add(data);
        }

        return troopList;
    }

    /// <summary>
    /// 返回对应位置的兵力
    /// </summary>
    /// <param name="location"></param>
    /// <returns></returns>
    public List<BattleTroopData> GetTroopsByLocation(int location)
    {
        List<BattleTroopData> list = new List<BattleTroopData>();

        foreach (BattleTroopData data in armyTroopDy.Values)
        {
            // Every troop starts at locationIndex 0, so before any GoAhead call, asking for
            // route[0] returns every living troop of the army.
            if (data.IsAlive() && data.GetLocation() == location)
            {
                list.Add(data);
            }
        }
        return list;
    }

    public BattleEnumManager.CampEnum Camp
    {
        get
        {
            return camp;
        }
    }

    public ushort HeroSid
    {
        get 
        {
            // Expects at least one hero entry in the stream; with none, the list indexer throws
            // ArgumentOutOfRangeException.
            return heroSidList[0];
        }
    }

    public string ArmyName
    {
        get 
        {
            return armyName;
        }
    }

}

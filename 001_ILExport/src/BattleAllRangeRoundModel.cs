/*
 * Accumulates, per troop type, how many soldiers died to cannon fire in a round, so those losses
 * can be queried later. Clear resets it between uses, IsActive reports whether anything was
 * recorded, and GetCount reads one type.
 */
using System.Collections.Generic;

/// <summary>
/// 火炮减员数量记录
/// </summary>
public class BattleAllRangeRoundModel
{
    private Dictionary<BattleEnumManager.TroopEnum, int> casualtyDy ;


    public BattleAllRangeRoundModel()
    {
        casualtyDy = new Dictionary<BattleEnumManager.TroopEnum, int>();
    }

    public void Clear()
    {
        casualtyDy.Clear();
    }

    /// <summary>
    /// 当火炮进攻之后累加兵种死亡人数
    /// </summary>
    /// <param name="casualtyTroop"></param>
    /// <param name="dieCount"></param>
    public void AddCasualty(BattleEnumManager.TroopEnum casualtyTroop, int dieCount)
    {
        // Repeated hits on the same type add up; for example, 12 and then 8 for Cavalry makes
        // GetCount return 20.
        if(casualtyDy.ContainsKey(casualtyTroop))
            casualtyDy[casualtyTroop] += dieCount;
        else
            casualtyDy.Add(casualtyTroop, dieCount);
    }

    public bool IsActive()
    {
        if (casualtyDy.Count > 0)
            return true;
        else
            return false;
    }

    public int GetCount(BattleEnumManager.TroopEnum troop)
    {
        if (casualtyDy.ContainsKey(troop))
            return casualtyDy[troop];
        else
            return 0;
    }
}

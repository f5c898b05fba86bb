/*
 * Condition holds one requirement record: wood, iron, silver and coin amounts, plus building and
 * prop requirements stored as flat pairs. It checks these against the Player singleton (IsOpen for
 * buildings, then IsSatisfy for props and resources) and lists them as ConditionCell entries. It
 * also prices a shortfall in coin and deducts the cost from the player. The deductions are
 * resources through Player.UpdateSource, then props through PropManager.UpdateProp.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Condition : Core.BaseConfig<Condition, ConditionFactory>
{
    /// <summary>
    /// 木材
    /// </summary>
    public readonly int wood;
    /// <summary>
    /// 铁
    /// </summary>
    public readonly int iron;
    /// <summary>
    /// 银子
    /// </summary>
    public readonly int silver;
    /// <summary>
    /// 金币
    /// </summary>
    public readonly int coin;

    /// <summary>
    /// 0-coin 1-wood 2-iron 3-silver
    /// </summary>
    public int this[int index]
    {
        get 
        {
            switch (index)
            {
                case 0:return coin;
                case 1: return wood;
                case 2: return iron;
                // Any index other than 0, 1 or 2, including negative or larger values, falls
                // through to silver.
                default: return silver;
            }
        }
    }

    /// <summary>
    /// 建筑条件
    /// </summary>
    protected readonly ushort[] t_building;
    /// <summary>
    /// 道具条件
    /// </summary>
    protected readonly ushort[] t_prop;

    /// <summary>
    /// 获取建筑条件,剔除金币、资源和道具条件
    /// </summary>
    public virtual List<ConditionCell> GetBuildingCondition()
    {
        List<ConditionCell> list = new List<ConditionCell>();
        if (t_building != null)
        {
            for (int i = 0, length = t_building.Length; i < length; i += 2)
            {
                // The level is passed before the building id, matching the order used for props in
                // ParseCondition.
                list.Add(new ConditionCell(ConditionType.Building, t_building[i + 1], t_building[i]));
            }
        }
        return list;
    }

    /// <summary>
    /// 获取所有条件
    /// </summary>
    public virtual List<ConditionCell> ParseCondition()
    {
        List<ConditionCell> list = new List<ConditionCell>();
        // Only positive amounts produce cells, added in the order wood, iron, silver, coin, then
        // buildings, then props.
        if (wood > 0)
        {
            list.Add(new ConditionCell(ConditionType.Wood, wood,0));
        }
        if (iron > 0)
        {
            list.Add(new ConditionCell(ConditionType.Iron, iron, 0));
        }
        if (silver > 0)
        {
            list.Add(new ConditionCell(ConditionType.Silver, silver, 0));
        }
        if (coin > 0)
        {
            list.Add(new ConditionCell(ConditionType.Coin, coin, 0));
        }
        if (t_building != null)
        {
            for (int i = 0; i < t_building.Length; i += 2)
            {
                list.Add(new ConditionCell(ConditionType.Building, t_building[i + 1], t_building[i]));
            }
        }
        if (t_prop != null)
        {
            for (int i = 0; i < t_prop.Length; i += 2)
            {
                list.Add(new ConditionCell(ConditionType.Prop, t_prop[i + 1], t_prop[i]));
            }
        }
        return list;
    }

    /// <summary>
    /// 判断背包的道具够不够
    /// </summary>
    public bool IsItEnoughAtProps()
    {
        if (t_prop != null)
        {
            PropManager pMgr = Player.Instance.PropMgr;
            for (int i = 0; i < t_prop.Length; i += 2)
            {
                // Returns false on the first prop whose held count is below the paired required
                // count.
                if (pMgr.GetProp(t_prop[i]).Count < t_prop[i + 1])
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 当前条件是否满足要求
    /// </summary>
    public virtual bool IsSatisfy()
    {
        Player player = Player.Instance;
        // Building levels are checked first, so unmet buildings fail the check before props or
        // resources are looked at.
        if (!IsOpen())
        {
            return false;
        }

        if (t_prop != null)
        {
            PropManager pMgr = Player.Instance.PropMgr;
            for (int i = 0; i < t_prop.Length; i += 2)
            {
                if (pMgr.GetPropCount(t_prop[i]) < t_prop[i + 1])
                    return false;
            }
        }

        // Positions 0 to 3 of this indexer are coin, wood, iron, silver, and each is compared with
        // the player's value at the same position.
        for (int i = 0; i < 4; i++)
        {
            if (player[i] < this[i]) return false;
        }
        return true;
    }

    /// <summary>
    /// 是否解锁
    /// </summary>
    public virtual bool IsOpen()
    {
        Player player = Player.Instance;
        if (t_building != null)
        {
            City city = player.City;
            for (int i = 0; i < t_building.Length; i += 2)
            {
                ushort id = t_building[i];
                ushort level = t_building[i + 1];
                // For source buildings the highest level among them must reach the requirement;
                // other buildings are looked up by id and their own level is compared.
                if (city.IsSourceBuilding(id))
                {
                    if (city.GetMaxSourceBuildingLevel(id) < level)
                        return false;
                }
                else
                {
                    if (city.GetFuncBuilding(id).Level < level)
                        return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 得到此条件总资费折合的金币数
    /// </summary>
    public virtual float GetCoinCost()
    {
        return CalculationSource2Coin(wood, iron, silver) + coin;
    }


    /// <summary>
    /// 得到当前条件和拥有的相差资源所折算成的金币数
    /// </summary>
    /// <returns></returns>
    public virtual float GetDifCoinCost()
    {
        // A fully met condition costs nothing extra.
        if (IsSatisfy())
        {
            return 0;
        }
        Player player = Player.Instance;
        // Surplus gives a negative difference, which the converter ignores. Example: wood 500
        // required with 800 held gives -300 and adds 0.
        float cost = CalculationSource2Coin(wood - player.Wood, iron - player.Iron, silver - player.Silver);
        if (t_prop != null)
        {
            for (int i = 0; i < t_prop.Length; i += 2)
            {
                Prop prop = Player.Instance.PropMgr.GetProp(t_prop[i]);
                if (prop.Count < t_prop[i + 1])
                {
                    // Each missing prop is priced at its coin value per unit. Example: need 5,
                    // hold 2, coin 10 adds 30.
                    cost += prop.coin * (t_prop[i + 1] - prop.Count);
                }
            }
        }
        // The required coin is added in full, not reduced by coin the player holds.
        return cost + coin;
    }

    /// <summary>
    /// 执行条件扣除
    /// </summary>
    public virtual void ExcuCondition()
    {
        // Resources are deducted first, then props.
        Player.Instance.UpdateSource(Player.Instance.Gold, this);
        ExcuConditionOnlyProp();
    }


    public virtual void ExcuConditionOnlyProp()
    {
        if (t_prop != null)
        {
            List<Prop> arr = new List<Prop>();
            for (int i = 0; i < t_prop.Length; i += 2)
            {
                var prop = Prop.CreateEntity(t_prop[i]);
                int count = Player.Instance.PropMgr.GetPropCount(t_prop[i]);
                // The deduction is capped at the held count and negated so UpdateProp subtracts
                // it. Example: need 5, hold 3 gives -3; hold 0 gives 0, which is skipped.
                prop.Count = -(count > t_prop[i + 1] ? t_prop[i + 1] : count);
                if (prop.Count != 0)
                {
                    arr.Add(prop);
                }
            }
            // PropManager is not called when there is nothing to deduct.
            if (arr.Count > 0)
            {
                Player.Instance.PropMgr.UpdateProp(arr.ToArray());
            }
        }
    }


    /// <summary>
    /// 将资源折算为金币数
    /// </summary>
    public static float CalculationSource2Coin(int wood = 0, int iron = 0, int silver = 0)
    {
        float cost = 0;
        if (wood > 0)
        {
            // Wood and iron share one curve. For 1000 wood, 1000^0.901 is about 505, times 0.00315
            // gives about 1.59 coin. Silver uses the same exponent with a factor about 514 times
            // larger.
            cost += Mathf.Pow(wood, 0.901f) * 0.00315f;
        }
        if (iron > 0)
        {
            cost += Mathf.Pow(iron, 0.901f) * 0.00315f;
        }
        if (silver > 0)
        {
            cost += Mathf.Pow(silver, 0.901f) * 1.61975f;
        }
        return cost;
    }
}

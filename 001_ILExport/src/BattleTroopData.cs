/*
 * Holds one troop's combat stats and live state, read from a byte stream, and applies each round's
 * damage. During a round, damage is buffered through AddSuffertDamage. It turns into soldier
 * losses and morale drops only when Attrition runs, which also clears the buffer. Location is an
 * index into a route array shared with the army and is advanced by GoAhead, while range type is
 * fixed by troop type in the constructor.
 */
using Core;

public class BattleTroopData
{

    /// <summary>
    /// 兵种类型
    /// </summary>
    private BattleEnumManager.TroopEnum troopType;


    /// <summary>
    /// 单兵最大攻击力
    /// </summary>
    private int damageUpper;

    /// <summary>
    /// 单兵最小攻击力
    /// </summary>
    private int damageLower;

    /// <summary>
    /// 单兵生命值
    /// </summary>
    private int hp;

    /// <summary>
    /// 统领总人数
    /// </summary>
    private int totalSoldierCount;

    /// <summary>
    /// 剩余人数
    /// </summary>
    private int soldierCount;

    /// <summary>
    /// 攻击力
    /// </summary>
    private int attack;

    /// <summary>
    /// 防御力
    /// </summary>
    private int defense;

    /// <summary>
    /// 兵种总生命值
    /// </summary>
    private int totalHp;

    /// <summary>
    /// 士气
    /// </summary>
    private int morale;

    /// <summary>
    /// 兵种总士气
    /// </summary>
    private int totalMorale;

    /// <summary>
    /// 所在位置
    /// </summary>
    private int locationIndex;

    /// <summary>
    /// 武将sid
    /// </summary>
    private ushort sid;

    /// <summary>
    /// 暴击几率
    /// </summary>
    private ushort crit;

    /// <summary>
    /// 闪避几率
    /// </summary>
    private ushort luck;

    /// <summary>
    /// 伤害加成几率
    /// </summary>
    private ushort damageAddition;

    /// <summary>
    /// 伤害减免几率
    /// </summary>
    private ushort damageReduce;

    /// <summary>
    /// 攻速
    /// </summary>
    private byte attackSpeed;

    /// <summary>
    /// 攻击范围
    /// </summary>
    private BattleEnumManager.RangeEnum rangeType;

    /// <summary>
    /// Every troop type gets the same fixed order Cavalry, FireLock, Cannon, set in the
    /// constructor.
    /// </summary>
    private BattleEnumManager.TroopEnum[] orderList;

    /// <summary>
    /// 在当前回合受到的伤害，回合结束后进行结算
    /// </summary>
    private int suffertDamage;

    /// <summary>
    /// 兵种的士气状态，正常，上升，下降
    /// </summary>
    private BattleEnumManager.MoraleEnum moraleState;

    private int[] route;


    public BattleTroopData(ByteArray data, BattleEnumManager.TroopEnum ttype, int[] routeArray)
    {
        // Reading comes first so the stream moves past this troop's record, even though the troop
        // type comes from the caller.
        ReadByte(data);
        troopType = ttype;

        route = routeArray;
        locationIndex = 0;

        //攻击顺序集合
        orderList = new BattleEnumManager.TroopEnum[]
        {
            BattleEnumManager.TroopEnum.Cavalry,
            BattleEnumManager.TroopEnum.FireLock,
            BattleEnumManager.TroopEnum.Cannon,
        };

        switch (troopType)
        {
            case BattleEnumManager.TroopEnum.Cavalry:
                rangeType = BattleEnumManager.RangeEnum.CloseRange;
                break;
            case BattleEnumManager.TroopEnum.FireLock:
                rangeType = BattleEnumManager.RangeEnum.RemoteRange;
                break;
            case BattleEnumManager.TroopEnum.Cannon:
                rangeType = BattleEnumManager.RangeEnum.AllRange;
                break;
        }
    }

    public void ReadByte(ByteArray data)
    {
        // The record is twelve ushorts followed by one byte, 25 bytes in all, and the field order
        // must match the sender. totalHp and totalSoldierCount keep the starting strength; for
        // example, hp 100 with 50 soldiers gives totalHp 5000.
        sid = data.ReadUInt16();
        attack = data.ReadUInt16();
        defense = data.ReadUInt16();
        damageLower = data.ReadUInt16();
        damageUpper = data.ReadUInt16();
        hp = data.ReadUInt16();
        soldierCount = data.ReadUInt16();
        totalHp = hp * soldierCount;
        totalSoldierCount = soldierCount;
        morale = data.ReadUInt16();
        totalMorale = morale;
        crit = data.ReadUInt16();
        luck = data.ReadUInt16();
        damageAddition = data.ReadUInt16();
        damageReduce = data.ReadUInt16();
        attackSpeed = data.ReadUInt8();
    }

    /// <summary>
    /// 计算兵种的减员数量、士气变化。
    /// </summary>
    public void Attrition()
    {
        //减员
        int lastCount = soldierCount;
        // Soldiers left equals remaining hp divided by per-soldier hp, rounded up so a partly
        // damaged soldier still counts. For example, hp 100, 90 soldiers, totalHp 9000 and 3200
        // buffered damage leave 5800, which gives 58 soldiers.
        totalHp -= suffertDamage;
        //计算当前人数: 渐变的溃败式减员 
        int totalCount = totalHp / hp;
        if (totalHp % hp > 0)
        {
            soldierCount = totalCount + 1;
        }
        else
        {
            soldierCount = totalCount;
        }
        // When damage exceeds totalHp the count goes negative. For example, -250 gives -2 with
        // remainder -50, so there is no round-up, and the clamp then sets the count to 0.
        soldierCount = soldierCount < 0 ? 0 : soldierCount;
        suffertDamage = 0;

        // Morale falls according to how many thirds of the starting strength were crossed in this
        // call. With 90 soldiers the thresholds are 60 and 30. Dropping from 90 to 58 loses a
        // third of totalMorale, from 90 to 25 loses two thirds, and from 50 to 25 loses a third. A
        // fall that stays above 60, or that starts at or below 30, changes nothing.
        int size1 = totalSoldierCount * 2 / 3;
        int size2 = totalSoldierCount / 3;

        //计算士气变化
        if (lastCount > size1)  //大于2/3
        {
            if (soldierCount <= size2)
            {
                DecrMorale(this.totalMorale * 2 / 3);
            }
            else if (soldierCount <= size1)
            {
                DecrMorale(this.totalMorale / 3);
            }
        }
        else if (lastCount > size2) //大于1/3
        {
            if (soldierCount <= size2)
            {
                DecrMorale(this.totalMorale / 3);
            }
        }
    }


    public void IncrMorale(int morale)
    {
        this.morale += morale;
        // Morale is capped at 200 here and floored at 0 in DecrMorale.
        this.morale = this.morale > 200 ? 200 : this.morale;
    }

    public void DecrMorale(int morale)
    {
        this.morale -= morale;
        this.morale = this.morale < 0 ? 0 : this.morale;
    }

    /// <summary>
    /// 判断此兵种是否存活
    /// </summary>
    /// <returns></returns>
    public bool IsAlive()
    {
        return soldierCount > 0;
    }


    /// <summary>
    /// 兵力前进到下一个位置
    /// </summary>
    public void GoAhead()
    {
        locationIndex++;
        // The index stops at the route's last entry, so on a three-step route further calls keep
        // it at 2.
        locationIndex = locationIndex > route.Length - 1 ? route.Length - 1 : locationIndex;
    }

    public float AddSuffertDamage(int damage)
    {
        suffertDamage += damage;
        // Returns this hit as a fraction of full-strength hp, not of the hp left; for example, 500
        // damage with hp 100 and 50 starting soldiers gives 0.1.
        return damage * 1f / (hp * totalSoldierCount);
    }

    /// <summary>
    /// 返回当前兵种所在位置
    /// </summary>
    /// <returns></returns>
    public int GetLocation()
    {
        // The index is mapped through the route, so a defender at index 0 reports position 2.
        return route[locationIndex];
    }

    public float GetPercent()
    {
        // Uses float division; for example, 58 of 90 gives about 0.64. With zero starting soldiers
        // the result is NaN rather than an exception.
        float percent = soldierCount * 1.0f / totalSoldierCount;
        return percent;
    }

    public int SoldierCount
    {
        get
        {
            return soldierCount;
        }
    }

    public float TotalHp
    {
        get
        {
            return totalHp;
        }
    }

    public BattleEnumManager.TroopEnum TroopType
    {
        get
        {
            return troopType;
        }
    }

    public BattleEnumManager.TroopEnum[] OrderList
    {
        get
        {
            return orderList;
        }
    }

    public BattleEnumManager.RangeEnum RangeType
    {
        get
        {
            return rangeType;
        }
    }

    public int Defense
    {
        get
        {
            return defense;
        }
    }

    public int SuffertDamage
    {
        get
        {
            // Returns the damage buffered since the last Attrition call, which resets it to 0.
            return suffertDamage;
        }
    }

    public int Attack
    {
        get
        {
            return attack;
        }
    }

    public ushort Sid
    {
        get
        {
            return sid;
        }
    }

    public int TotalSoldierCount
    {
        get
        {
            return totalSoldierCount;
        }
    }

    public int DamageLower
    {
        get
        {
            return damageLower;
        }
    }

    public int DamageUpper
    {
        get
        {
            return damageUpper;
        }
    }

    public ushort Crit
    {
        get
        {
            return crit;
        }
    }

    public ushort Luck
    {
        get
        {
            return luck;
        }
    }

    public ushort DamageAddition
    {
        get
        {
            return damageAddition;
        }
    }

    public ushort DamageReduce
    {
        get
        {
            return damageReduce;
        }
    }

    public byte AttackSpeed
    {
        get
        {
            return attackSpeed;
        }
    }

    /// <summary>
    /// Nothing in this class changes the state itself; it stays Normal until it is set from
    /// outside.
    /// </summary>
    public BattleEnumManager.MoraleEnum MoraleState
    {
        get
        {
            return moraleState;
        }
        set
        {
            moraleState = value;
        }
    }

    public int Morale
    {
        get
        {
            return morale;
        }
    }

    
}

/*
 * Defines soldier kind configuration records created through a config factory. Each record holds
 * base stats, timings and condition IDs, plus a Count for when an entity stands for an owned
 * stack. The Final* methods combine a base stat with multipliers and flat bonuses from a
 * StatusPropertyCollect, which defaults to the player's properties. GetPower merges these, and any
 * formation bonuses, into one decimal power score. Init must run before Damage is read, because it
 * parses the damage text into a min/max pair. The timing helpers scale per-soldier times by count,
 * and recruit time is further divided by speed-up bonuses.
 */
using Core;
using UnityEngine;

/// <summary>
/// Empty type that only supplies the generic factory parameter for Soldier's config base.
/// </summary>
public class SoldierFactory : ConfigFactory<SoldierFactory>
{
}

public class Soldier : BaseConfig<Soldier, SoldierFactory>, IDataDisplayIcon
{
    /// <summary>
    /// Values of the type field. Every per-kind switch below has exactly these three cases, so any
    /// other type gets no kind-specific bonus and adds no health in GetPower.
    /// </summary>
    public const byte Bubing = 1;
    public const byte Qibing = 2;
    public const byte Paobing = 3;
    /// <summary>
    /// Format string; {0} is filled with a skeleton name to form a prefab path.
    /// </summary>
    public const string SkeletonPath = "UPrefabs/Common/Soldier/{0}.prefab";

    /// <version>2</version>
    protected readonly string t_name;
    /// <version>2</version>
    protected readonly string t_desc;
    /// <summary>
    /// Selects which kind-specific property keys every calculation below reads.
    /// </summary>
    public readonly byte type;
    public readonly byte order;
    public readonly ushort buildingSid;
    public readonly string icon;
    public readonly string icon_photo;
    public readonly string skeleton;
    public readonly int time;
    public readonly int cureTime;
    public readonly int freeCureTime;
    /// <version>2</version>
    public readonly int t_attack;
    /// <version>2</version>
    protected readonly string t_damage;
    /// <version>2</version>
    public readonly int t_defenses;
    /// <version>2</version>
    public readonly int t_blood;
    /// <version>2</version>
    public readonly int t_morale;
    /// <version>2</version>
    public readonly int t_capacity;
    /// <version>2</version>
    public readonly int t_gather;
    public readonly byte t_level;
    public readonly int property;
    public StatusProperty m_description;

    /// <version>2</version>
    public readonly ushort t_unlockCondition;
    /// <version>2</version>
    protected readonly ushort t_drillCondition;
    /// <version>2</version>
    protected readonly ushort t_treatCondition;
    /// <version>2</version>
    protected readonly ushort t_tentCondition;

    /// <version>2</version>
    protected SoldierDamage m_damage;

    public string Name
    {
        get
        {
            // Name and Desc store text keys, which are prefixed with ## and passed to
            // Language.Trans on each read.
            return Language.Trans("##" + t_name);
        }
    }

    public string Desc
    {
        get
        {
            return Language.Trans("##" + t_desc);
        }
    }

    /// <summary>
    /// 士兵数量
    /// </summary>
    private int m_count;
    /// <summary>
    /// Count belongs to the entity, not the config data. BytesRead and GetMaxPowerTroops set it on
    /// fresh entities.
    /// </summary>
    public int Count
    {
        set
        {
            m_count = value;
        }
        get
        {
            return m_count;
        }
    }

    /// <summary>
    /// 获取示军时间
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public int GetRecruitTime(int count)
    {
        // Total base time grows linearly with count before any speed-up applies.
        int drillTime = time * count;
        //军事策略，兵种征召加速
        StatusPropertyCollect property = Player.Instance.Property;
        decimal speedUp = 0;
        switch (type)
        {
            case Bubing:
                speedUp = property.GetValue(StatusPropertyType.M_RecruitSpeedUp);
                break;
            case Qibing:
                speedUp = property.GetValue(StatusPropertyType.C_RecruitSpeedUp);
                break;
            case Paobing:
                speedUp = property.GetValue(StatusPropertyType.A_RecruitSpeedUp);
                break;
        }
        speedUp += property.GetValue(StatusPropertyType.RecruitSpeedUp);
        speedUp += 1;
        // Adding 1 means zero bonuses leave the time unchanged, and the cast truncates toward
        // zero. Example: time 10, count 100, kind bonus 0.25 and general bonus 0.25 give 1000 /
        // 1.5 = 666.
        drillTime = (int)(drillTime / speedUp);
        return drillTime;
    }

    /// <summary>
    /// 获取伤兵治疗时间
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public int GetTreatTime(int count)
    {
        // Treatment times are a plain product of per-soldier time and count, with no speed-up
        // applied.
        int trainTime = cureTime * count;
        return trainTime;
    }

    /// <summary>
    /// Same linear rule as GetTreatTime but based on freeCureTime.
    /// </summary>
    public int GetFreeTreatTime(int count)
    {
        int trainTime = freeCureTime * count;
        return trainTime;
    }

    public int Attack
    {
        get
        {
            return t_attack;
        }
    }

    public int Defenses
    {
        get
        {
            return t_defenses;
        }
    }

    public int Blood
    {
        get
        {
            return t_blood;
        }
    }

    public int Capacity
    {
        get
        {
            return t_capacity;
        }
    }

    public SoldierDamage Damage
    {
        get
        {
            return m_damage;
        }
    }

    public int Morale
    {
        get
        {
            return t_morale;
        }
    }

    public int Gather
    {
        get
        {
            return t_gather;
        }
    }

    /// <summary>
    /// 战力因子
    /// </summary>
    public const decimal M_POWER_FACTOR = 1;
    public const decimal C_POWER_FACTOR = 1;
    public const decimal A_POWER_FACTOR = 1;

    /// <summary>
    /// Each call creates a new condition entity from the stored ID. The four getters differ only in
    /// which ID they pass.
    /// </summary>
    public SoldierCondition GetUnlockCondition()
    {
        return Condition.CreateEntity<SoldierCondition>(t_unlockCondition);
    }

    public SoldierCondition GetRecruitCondition()
    {
        return Condition.CreateEntity<SoldierCondition>(t_drillCondition);
    }

    public SoldierCondition GetTreatCondition()
    {
        return Condition.CreateEntity<SoldierCondition>(t_treatCondition);
    }

    public SoldierCondition GetTentCondition()
    {
        return Condition.CreateEntity<SoldierCondition>(t_tentCondition);
    }

    public override void Init()
    {
        base.Init();
        // The damage text must parse to at least two integers, min and then max. Damage stays null
        // until Init has run.
        int[] parse = ConfigUtils.ParseIntArr(t_damage);
        m_damage = new SoldierDamage()
        {
            Min = parse[0],
            Max = parse[1]
        };
    }

    /// <summary>
    /// 战士数据
    /// </summary>
    /// <param name="data"></param>
    public Soldier BytesRead(ByteArray data)
    {
        // Reads one 32-bit count and returns this, so callers can create and fill an entry in one
        // expression.
        Count = data.ReadInt32();
        return this;
    }

    /// <summary>
    /// 士兵战斗力
    /// </summary>
    /// <param name="troops"></param>
    /// <returns></returns>
    public decimal GetPower(NormalizeTroops troops)
    {
        // Formation properties are added with +, so every Final* call below sees the player's plus
        // the formation's values. With a null formation only the player's apply.
        StatusPropertyCollect property = Player.Instance.Property;
        if (troops != null)
        {
            property += troops.GetAllStatusProperty();
        }

        // Formation attack and defense are added as flat values after the stat formulas, and only
        // when a formation is given.
        decimal attack = FinalAttack(property) + (troops != null ? troops.GetAttack() : 0);
        decimal defense = FinalDefense(property) + (troops != null ? troops.GetDefense() : 0);
        decimal morale = FinalMorale(property);
        decimal crits = FinalCrits(property);
        decimal hp = FinalHP(property);
        decimal lucky = FinalLucky(property);

        // Worked example: attack 100, defense 50, morale 100, damage 10-20 (Avg 15), lucky 0 and
        // crits 0 give (0.4 + 0.1 + 0) * 15 + 15 * 1 = 22.5 before health is added. Lucky blends
        // average damage toward max damage, and crits scales the second term by up to 1.5.
        decimal power = (attack * 0.004m + defense * 0.002m + (0.001m * morale - 0.1m)) * Damage.Avg + (Damage.Avg * (1 - lucky) + Damage.Max * lucky) * (1 - crits + crits * 1.5m);
        // Health is then added per kind: unchanged for Bubing, divided by 1.425 for Qibing and
        // multiplied by 1.395 for Paobing.
        switch (type)
        {
            case Bubing:
                power += hp;
                break;
            case Qibing:
                power += hp = hp / 1.425m;
                break;
            case Paobing:
                power += hp = hp * 1.395m;
                break;
        }
        return power;
    }

    /// <summary>
    /// 最终攻击
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public decimal FinalAttack(StatusPropertyCollect property = null)
    {
        // A null argument falls back to the player's properties, so callers outside GetPower can
        // omit it.
        property = property ?? Player.Instance.Property;
        decimal value = t_attack;
        // The multiplier is 1 plus the general and shared attack/defense bonuses, plus the kind
        // bonus. It scales the base attack, then the kind's flat bonus and the hero term are
        // added. Example: base 100, multiplier 1.3, flat 20, hero 50 with hero bonus 0.2 give 130
        // + 20 + 60 = 210.
        decimal up = 1 + property.GetValue(StatusPropertyType.AttackUp) + property.GetValue(StatusPropertyType.AttackDefenseUp);
        switch (type)
        {
            case Bubing:
                up += property.GetValue(StatusPropertyType.M_AttackUp);
                value *= up;
                value += property.GetValue(StatusPropertyType.M_AttackAdd);
                break;
            case Qibing:
                up += property.GetValue(StatusPropertyType.C_AttackUp);
                value *= up;
                value += property.GetValue(StatusPropertyType.C_AttackAdd);
                break;
            case Paobing:
                up += property.GetValue(StatusPropertyType.A_AttackUp);
                value *= up;
                value += property.GetValue(StatusPropertyType.A_AttackAdd);
                break;
        }
        value += property.GetValue(StatusPropertyType.HeroAttack) * (1 + property.GetValue(StatusPropertyType.HeroAttackUp));
        return value;
    }

    /// <summary>
    /// Same shape as FinalAttack, with an extra general flat DefenseAdd that attack has no
    /// counterpart for.
    /// </summary>
    protected decimal FinalDefense(StatusPropertyCollect property = null)
    {
        property = property ?? Player.Instance.Property;
        decimal value = t_defenses;
        decimal up = 1 + property.GetValue(StatusPropertyType.DefenseUp) + property.GetValue(StatusPropertyType.AttackDefenseUp);
        switch (type)
        {
            case Bubing:
                up += property.GetValue(StatusPropertyType.M_DefenseUp);
                value *= up;
                value += property.GetValue(StatusPropertyType.M_DefenseAdd);
                break;
            case Qibing:
                up += property.GetValue(StatusPropertyType.C_DefenseUp);
                value *= up;
                value += property.GetValue(StatusPropertyType.C_DefenseAdd);
                break;
            case Paobing:
                up += property.GetValue(StatusPropertyType.A_DefenseUp);
                value *= up;
                value += property.GetValue(StatusPropertyType.A_DefenseAdd);
                break;
        }
        value += property.GetValue(StatusPropertyType.DefenseAdd) + property.GetValue(StatusPropertyType.HeroDefense) * (1 + property.GetValue(StatusPropertyType.HeroDefenseUp));
        return value;
    }

    public decimal FinalMorale(StatusPropertyCollect property = null)
    {
        property = property ?? Player.Instance.Property;
        // Morale only gets multipliers: t_morale times (1 + general + kind bonus), with no flat
        // additions.
        decimal up = 1 + property.GetValue(StatusPropertyType.MoraleUp);
        switch (type)
        {
            case Bubing:
                up += property.GetValue(StatusPropertyType.M_MoraleUp);
                break;
            case Qibing:
                up += property.GetValue(StatusPropertyType.C_MoraleUp);
                break;
            case Paobing:
                up += property.GetValue(StatusPropertyType.A_MoraleUp);
                break;
        }
        return t_morale * up;
    }

    /// <summary>
    /// 最终幸运概率
    /// </summary>
    /// <param name="property"></param>
    /// <returns></returns>
    public decimal FinalLucky(StatusPropertyCollect property = null)
    {
        property = property ?? Player.Instance.Property;
        // Scales the Luck property by 0.01, so 10 becomes 0.1, which GetPower uses as a blend
        // weight.
        return property.GetValue(StatusPropertyType.Luck) * 0.01m;
    }

    public decimal FinalCrits(StatusPropertyCollect property = null)
    {
        property = property ?? Player.Instance.Property;
        // No base of 1 here. The result is the plain sum of the general and kind bonuses, so it is
        // 0 when neither is set.
        decimal up = property.GetValue(StatusPropertyType.CritsUp);
        switch (type)
        {
            case Bubing:
                up += property.GetValue(StatusPropertyType.M_CritsUp);
                break;
            case Qibing:
                up += property.GetValue(StatusPropertyType.C_CritsUp);
                break;
            case Paobing:
                up += property.GetValue(StatusPropertyType.A_CritsUp);
                break;
        }
        return up;
    }

    public decimal FinalHP(StatusPropertyCollect property = null)
    {
        property = property ?? Player.Instance.Property;
        // Like morale, health only gets multipliers: t_blood times (1 + general + kind bonus).
        decimal up = 1 + property.GetValue(StatusPropertyType.HealthUp);
        switch (type)
        {
            case Bubing:
                up += property.GetValue(StatusPropertyType.M_HealthUp);
                break;
            case Qibing:
                up += property.GetValue(StatusPropertyType.C_HealthUp);
                break;
            case Paobing:
                up += property.GetValue(StatusPropertyType.A_HealthUp);
                break;
        }
        return t_blood * up;
    }

    /// <summary>
    /// These getters expose the record through IDataDisplayIcon.
    /// </summary>
    public string GetIcon()
    {
        return icon;
    }

    public int GetCount()
    {
        return Count;
    }

    public string GetName()
    {
        return Name;
    }

    public string GetDesc()
    {
        return Desc;
    }

    public class SoldierDamage
    {
        public int Min;
        public int Max;

        public decimal Avg
        {
            // Dividing by 2m keeps the fraction, e.g. 10-21 gives 15.5.
            get { return (Min + Max) / 2m; }
        }

        public override string ToString()
        {
            // Formats as min-max, e.g. 10-20.
            return Min + "-" + Max;
        }
    }
}

/*
 * Describes one configurable building whose per-level data comes from config fields and is then
 * read at the current Level. Init turns the raw property, base-property and time-cost fields into
 * StatusProperty arrays and an int array. Most later queries call SetIndex on those cached entries
 * to pick a level's value before reading Value. Level-up time, coin cost and the unlock condition
 * all derive from Level. Player-wide bonuses come from Player.Instance, and LevelUP asks the
 * player to recompute its status properties after raising Level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;

public class Building : BaseConfig<Building, BuildingFactory>
{
    protected readonly string t_name;
    public readonly int maxLevel;
    public readonly string icon;
    protected readonly ushort t_condition;
    protected readonly ushort[] t_property;
    protected StatusProperty[] m_properties;
    protected readonly ushort[] t_baseProperty;
    protected StatusProperty[] m_baseProperties = null;
    protected readonly string t_timeCosts = null;
    protected int[] m_timeCosts;

    public string Name { get { return Language.Trans("##" + t_name); } }
    public ushort Id { protected set; get; }
    public byte LocNumber { protected set; get; }
    public byte Level { protected set; get; }

    /// <summary>
    /// Compares for exact equality, so a Level above maxLevel would not count as max.
    /// </summary>
    public bool IsMax()
    {
        return Level == maxLevel;
    }

    public int GetLevelUpTime()
    {
        if (IsMax()) return 0;

        // The array is indexed by Level, so entry 0 is the cost of going from level 0 to 1.
        var time = m_timeCosts[Level];
        var speedup = Player.Instance.Property.GetValue(StatusPropertyType.BuildingSpeedUp) + Decimal.One;
        // The speed-up bonus is added to 1 and divides the base time, then the result is
        // truncated. For example, a base of 600 with a bonus of 0.2 gives 600 / 1.2 = 500.
        time = (int)((time) / speedup);
        return time;
    }

    /// <summary>
    /// 升级
    /// </summary>
    public virtual void LevelUP()
    {
        // There is no max check here, so callers must test IsMax first.
        Level++;
        //重新计算属性
        Player.Instance.UpdateStatusProperty(true, true, true);
    }

    public bool IsOpen()
    {
        // Only unbuilt buildings are gated by their condition; a null condition counts as open.
        if (Level == 0)
        {
            var condition = GetCondittion();
            return condition == null ? true : condition.IsOpen();
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 计算升级需要消费的金币数
    /// </summary>
    /// <returns></returns>
    public int GetCoinCost()
    {
        int coinCost = 0;
        var buildInfo = Player.Instance.City.buildInfoMgr.GetByBuildingId(this.Id);
        // A queue entry for this building takes precedence over recomputing from time.
        if (buildInfo != null)
        {
            // 存档加载进来的建筑队列数据，直接取值
            coinCost = buildInfo.GetAccelerateCoin();
        }
        else
        {
            // 通过UI手动操作的建筑队列数据，重新计算
            int buildTime = this.GetLevelUpTime() - Player.Instance.GetFreeBuildTime();
            float difCoinCost = GetCondittion().GetDifCoinCost();
            // The cost is zero only when the free build time covers the whole level-up time and
            // the condition adds no extra coin. Otherwise the converted time plus the extra coin
            // is truncated and raised to at least 1.
            if (buildTime <= 0 && difCoinCost == 0)
            {
                // 节省雀翎为0 && buildTime小于0 == 免费
                coinCost = 0;
            }
            else
            {
                // 说明buildTime大于0
                // 节省雀翎 + buildTime小于0 = 不免费 钱需要 min=1
                coinCost = (int)(TimeQueue.CalculationTime2Coin(this.GetLevelUpTime() - Player.Instance.GetFreeBuildTime()) + difCoinCost);
                coinCost = coinCost < 1 ? 1 : coinCost;
            }
        }

        return coinCost;
    }

    public Condition GetCondittion()
    {
        // An empty Condition stands in both when no condition base is set and at max level.
        if (t_condition == 0 || IsMax())
        {
            return new Condition();
        }
        else
        {
            // The id is the condition base plus Level. For example, a base of 100 at Level 3 gives
            // condition 103.
            ushort conditionId = Level;
            conditionId += t_condition;
            return BaseConfig<Condition, ConditionFactory>.CreateEntity(conditionId);
        }
    }

    //获取司礼监界面的条件
    public List<Condition> GetCityHallAllCondittion()
    {
        List<Condition> lstCdt = new List<Condition>();
        // Covers levels 1 through maxLevel - 1, so maxLevel 5 yields ids base+1 to base+4.
        for (int i = 1; i < this.maxLevel; i++)
        {
            int id = i;
            id += t_condition;
            lstCdt.Add(BaseConfig<Condition, ConditionFactory>.CreateEntity((ushort)id));
        }
        return lstCdt;
    }

    public StatusPropertyCollect GetStatusProperty()
    {
        StatusPropertyCollect ptCollect = new StatusPropertyCollect();
        // An unbuilt building contributes nothing, which also avoids the index Level - 1 = -1.
        if (m_properties == null || Level == 0) { return ptCollect; }
        for (int i = 0; i < m_properties.Length; i++)
        {
            var pt = m_properties[i];
            // Unlock entries are excluded from the numeric totals; GetIncreaseDesc reports them
            // separately.
            if (pt.Type != StatusPropertyType.Unlock)
            {
                pt.SetIndex((short)(Level - 1));
                ptCollect += pt;
            }
        }
        return ptCollect;
    }

    /// <summary>
    /// 返回增量描述
    /// [自己的描述, 增加数字的颜色]
    /// </summary>
    /// <returns></returns>
    public List<Pair<string, string>> GetIncreaseDesc()
    {
        if (IsMax())
        {
            return new List<Pair<string, string>>();
        }
        else
        {
            StatusUnlock statusUnlock = null;
            StatusPropertyCollect increaseProperty = new StatusPropertyCollect();

            for (int i = 0; i < m_properties.Length; i++)
            {
                // Index Level is the next level's value, because the current level reads index
                // Level - 1.
                var pt = m_properties[i].SetIndex(Level);
                if (pt.Type != StatusPropertyType.Unlock)
                {
                    increaseProperty += pt;
                }
                else
                {
                    statusUnlock = pt as StatusUnlock;
                }
            }

            //属性变化
            increaseProperty -= this.GetStatusProperty();

            List<Pair<string, string>> result = increaseProperty.GetAllDescriptions(false);

            if (statusUnlock != null)
            {
                result.AddRange(statusUnlock.GetDescription());
            }

            return result;
        }
    }

    //获取指定级别的繁荣提升
    public int GetProsperityIncrease(int targetLevel)
    {
        int result = 0;

        for (int i = 0; i < m_properties.Length; i++)
        {
            var pt = m_properties[i];
            if (pt.Type == StatusPropertyType.Prosperity)//只要这个属性
            {
                pt.SetIndex((short)(Level - 1));//当前级别的繁荣度
                // The result is the current value minus the target value. For example, 50 now and
                // 80 at the target gives -30.
                int lastNumber = pt.Value;
                pt.SetIndex((short)(targetLevel - 1));//目标建筑级别的繁荣度
                result = lastNumber - pt.Value;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// 获取每一级增长值
    /// </summary>
    /// <returns></returns>
    public List<int> GetAllLevelProsperityIncrease()
    {
        List<int> proIncreaseList = new List<int>();
        int iIncrease = 0;
        for (int i = 0; i < m_properties.Length; i++)
        {
            StatusProperty sPro = m_properties[i];

            if (sPro.Type == StatusPropertyType.Prosperity)//只要这个属性
            {
                // Gives maxLevel - 1 entries, where entry a is value(a+1) - value(a). For example,
                // values 10, 25 and 45 yield [15, 20].
                for (short a = 0; a < this.maxLevel - 1; a++)
                {
                    sPro.SetIndex(a);
                    int lastNumber = sPro.Value;
                    sPro.SetIndex((short)(a+1));//目标建筑级别的繁荣度
                    iIncrease = sPro.Value - lastNumber;
                    proIncreaseList.Add(iIncrease);
                }
                break;
            }
        }
        return proIncreaseList;
    }

    public StatusProperty[] GetBaseProperties()
    {
        // Init already builds this array when base properties are configured, so it is only
        // rebuilt here if it is still null. It stays null when none are configured.
        if (m_baseProperties == null)
        {
            if (t_baseProperty != null)
            {
                m_baseProperties = new StatusProperty[t_baseProperty.Length];
                for (int i = 0; i < t_baseProperty.Length; i++)
                {
                    m_baseProperties[i] = BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity(t_baseProperty[i]);
                }
            }
        }
        Debug.LogFormat("buildSid = {0} ", Sid);
        return m_baseProperties;
    }

    public StatusProperty GetPropertyByType(StatusPropertyType tp)
    {
        for (int i = 0; i < m_properties.Length; i++)
        {
            if (m_properties[i].Type == tp)
            {
                // Returns a fresh entity created from the Sid at the current level's index rather
                // than the cached entry; null means no property of that type.
                return BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity(m_properties[i].Sid).SetIndex((short)(Level - 1));
            }
        }
        return null;
    }

    public void SetBuildingInfo(int id, int localIndex)
    {
        Id = (ushort)id;
        LocNumber = (byte)localIndex;
    }

    public override void Init()
    {
        if (!string.IsNullOrEmpty(t_timeCosts))
        {
            m_timeCosts = ConfigUtils.ParseIntArr(t_timeCosts);
        }

        if (t_property != null)
        {
            m_properties = new StatusProperty[t_property.Length];
            for (int i = 0; i < t_property.Length; i++)
            {
                m_properties[i] = BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity(t_property[i]);
            }
        }

        if (t_baseProperty != null)
        {
            m_baseProperties = new StatusProperty[t_baseProperty.Length];
            for (int i = 0; i < t_baseProperty.Length; i++)
            {
                m_baseProperties[i] = BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity(t_baseProperty[i]);
            }
        }

        // Single-level buildings start already built at level 1.
        if (maxLevel == 1)
        {
            Level = 1;
        }
    }

    public virtual Building BytesRead(ByteArray data)
    {
        // Reads a 2-byte id, then a 1-byte level, then a 1-byte location; SourceBuilding reads
        // further fields after these.
        this.Id = data.ReadUInt16();
        this.Level = data.ReadUInt8();
        this.LocNumber = data.ReadUInt8();
        return this;
    }

}

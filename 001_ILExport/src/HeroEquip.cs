/*
 * Represents one equipment item. Its static fields come from a config row through BaseConfig,
 * while level, server ID, quality override, count and recast percentages are per-instance state.
 * Init turns the property id arrays into StatusProperty objects. The stat methods then index those
 * objects by level or quality tier and sum them into a StatusPropertyCollect. Level-up, decompose
 * and recast look up Condition rows, with level-up and decompose offset from t_condition by Level,
 * so BytesRead must set Level before any of these are used.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Core;

public class HeroEquip : BaseConfig<HeroEquip,HeroEquipFactory>,IDataDisplayIcon
{

    /// <summary>
    /// Highest rating; EnableRecast and BytesRead compare t_rating with the same value 5.
    /// </summary>
    public const byte MAX_RATING = 5;
    //最大品质
    public const byte MAX_QUALITY = 5;
    //主手装备类型值
    public const byte MAIN_HAND = 1;
    //胸甲装备类型值
    public const byte BREASTPLATE = 2;
    //头盔装备类型值
    public const byte HAT = 3;
    //饰品装备类型值
    public const byte ORNAMENT = 4;
    //副手装备类型值
    public const byte VICE_HAND = 5;
    //净化比例
    public const float RECAST_PERCENT = 0.2f;


    #region 配置表字段
    //名称
    public readonly string t_name;
    //描述
    public readonly string t_desc;
    //类型
    public readonly byte t_type;
    //稀有度
    public readonly byte t_rating;
    //最大等级
    public readonly int t_maxLevel;
    //图片路径
    public readonly string t_icon;
    //属性字段
    protected readonly ushort[] t_property;
    /// <summary>
    /// Built by Init from t_property, one entry per id in the same order.
    /// </summary>
    private StatusProperty[] m_property;
    //品质属性
    protected readonly ushort[] t_qualityProperty;
    /// <summary>
    /// Built by Init from t_qualityProperty, one entry per id in the same order.
    /// </summary>
    private StatusProperty[] m_qualityProperty;
    //条件表资源起始ID
    protected readonly ushort t_condition;
    //分解
    protected readonly int[] t_decompose;
    //净化条件
    protected readonly ushort t_recastCondition;

    //净化增加武将攻击
    protected int recastAttack;
    //净化增加武将防御
    protected int recastDefense;
    //净化增加兵力上限
    protected int recastArmyCap;

    #endregion

    #region 属性
    //装备名称
    public virtual string Name
    {
        // The config holds a text key that gets a ## prefix before lookup in Language.Trans; Desc
        // does the same.
        get { return Language.Trans("##"+t_name); }
    }
    public string Desc
    {
        get { return Language.Trans("##"+t_desc); }
    }
    /// <summary>
    /// 等级
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte _Level;
    public byte Level
    {
        private set
        {
            _Level = value;
        }
        get
        {
            return _Level;
        }
    }

    /// <summary>
    /// 实际的id，用协议来设置
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _id;
    public int ID
    {
        private set { _id = value; }
        get { return _id; }
    }

    //阶数
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte _quality = 0;
    public byte Quality
    {
        get
        {
            return _quality;
        }
        set
        {
            _quality = value;
        }
    }

    /// <summary>
    /// Quality tiers are ten levels wide, so a max level of 50 gives 5; integer division drops the
    /// remainder, so 45 gives 4.
    /// </summary>
    public byte GetMaxQuality()
    {
        return (byte)(t_maxLevel / 10);
    }


    #endregion

    #region 逻辑
    /// <summary>
    /// Resolves each id to a StatusProperty; a null id array leaves the matching array null, and
    /// the stat methods below need it non-null.
    /// </summary>
    public override void Init()
    {
        if (t_property != null)
        {
            m_property = new StatusProperty[t_property.Length];
            for (int i = 0; i < t_property.Length; i++)
            {
                m_property[i] = BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity(t_property[i]);
            }
        }
        if (t_qualityProperty != null)
        {
            m_qualityProperty = new StatusProperty[t_qualityProperty.Length];
            for (int i = 0; i < t_qualityProperty.Length; i++)
            {
                m_qualityProperty[i] = BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity(t_qualityProperty[i]);
            }
        }
    }

    /// <summary>
    /// -1 means no override; SetTempQuality replaces it and nothing here resets it.
    /// </summary>
    private sbyte m_tempQuality = -1;
    //临时设置品阶
    public void SetTempQuality(byte value)
    {
        m_tempQuality = (sbyte)value;
    }
    /// <summary>
    /// Returns the override when one is set, else Level / 10, so level 37 gives 3.
    /// </summary>
    public byte GetQuality()
    {
        if (m_tempQuality != -1)
        {
            return (byte)m_tempQuality;
        }
        return (byte)(Level / 10);
    }

    //能否净化
    public bool EnableRecast()
    {
        // Only top-rating items at t_maxLevel qualify, the same test BytesRead uses to decide
        // whether recast bytes follow.
        return t_rating == 5 && IsMax();
    }


    //获取所有的属性
    public StatusPropertyCollect GetAllProperty()
    {
        // Quality-tier stats plus level stats, including any recast bonus.
        return GetQualityProperty() + GetEquipProperty();
    }

    //得到品阶属性
    public StatusPropertyCollect GetQualityProperty()
    {
        // Uses Level / 10 directly, so a quality set by SetTempQuality has no effect here.
        int quality = Level / 10;
        StatusPropertyCollect response = new StatusPropertyCollect();
        for (int i = 0; i < m_qualityProperty.Length; i++)
        {
            response += m_qualityProperty[i].SetIndex((short)quality);
        }
        return response;
    }

    //获取品阶属性列表
    public List<StatusProperty> GetQualityPropertyList()
    {
        // A new list, so callers can change it without touching m_qualityProperty.
        return new List<StatusProperty>(m_qualityProperty);
    }

    //得到除品质属性
    public StatusPropertyCollect GetEquipProperty()
    {
        StatusPropertyCollect response = new StatusPropertyCollect();
        for (int i = 0; i < m_property.Length; i++)
        {
            // Level rows are zero-based, so level 1 reads index 0.
            response += m_property[i].SetIndex((short)(Level - 1));

            // Read after SetIndex so the bonus is based on this level's value.
            int value = m_property[i].Value;
            switch (m_property[i].Type)
            {
                case StatusPropertyType.HeroAttack:
                    // recastAttack is a percentage: a value of 200 with recastAttack 15 adds 30
                    // attack, and the cast truncates toward zero. Types other than these three get
                    // no bonus.
                    response.Add(StatusPropertyType.HeroAttack,(int)(value * recastAttack / 100f));
                    break;
                case StatusPropertyType.HeroDefense:
                    response.Add(StatusPropertyType.HeroDefense, (int)(value * recastDefense / 100f));
                    break;
                case StatusPropertyType.ArmyAdd:
                    response.Add(StatusPropertyType.ArmyAdd, (int)(value * recastArmyCap / 100f));
                    break;
            }
        }
        return response;
    }

    /// <summary>
    /// Stats at t_maxLevel with a flat 20% bonus on every type but Prosperity, so a value of 500
    /// adds 100; this ignores the current level and the percentages read by RecastBytesRead.
    /// </summary>
    public StatusPropertyCollect GetMaxEquipProperty()
    {
        StatusPropertyCollect response = new StatusPropertyCollect();
        for (int i = 0; i < m_property.Length; i++)
        {
            response += m_property[i].SetIndex((short)(t_maxLevel - 1));
            int value = m_property[i].Value;
            if (m_property[i].Type != StatusPropertyType.Prosperity)
            {
                //净化条件下所有属性都加20%，繁荣度除外
                response.Add(m_property[i].Type, (int)(value * RECAST_PERCENT));
            }
        }
        return response;
    }

    #region 升级
    //是否已经满级
    public bool IsMax()
    {
        return Level == t_maxLevel;
    }

    public void LevelUp()
    {
        // The cost for the current level is paid before Level changes, because GetLevelCondition
        // picks its row from Level.
        GetLevelCondition().ExcuCondition();
        Level++;
        CMDCenter.DispatchAsynCmd("EquipMgr_Upgrade", 0d);
    }

    public void ExcuDecompose()
    {
        // Starts from the fixed yield. t_decompose is read as id/amount pairs, so it needs an even
        // length and no repeated id, since Dictionary.Add throws on a duplicate key.
        Dictionary<int, float> decomposeDict = new Dictionary<int, float>();

        PropManager pManager;
        for (int i = 0; i < t_decompose.Length; i += 2)
        {
            decomposeDict.Add(t_decompose[i], t_decompose[i + 1]);
        }
        // Refunds 30% of the prop costs in condition rows t_condition+1 through
        // t_condition+Level-1. For example, level 5 covers rows +1 to +4.
        for (int i = 1; i < Level; i++)
        {
            // Row t_condition + i holds the cost paid to go from level i to i+1, matching
            // GetLevelCondition.
            List<ConditionCell> list = BaseConfig<Condition, ConditionFactory>.CreateEntity<Condition>((ushort)(t_condition + i)).ParseCondition();
            for (int j = 0; j < list.Count; j++)
            {
                ConditionCell cell = list[j];
                if (cell.Type == ConditionType.Prop)
                {
                    if (decomposeDict.ContainsKey(cell.Sid))
                    {
                        // Totals stay floats until the end, so fractions from several levels add
                        // up: a cost of 5 at two levels gives 1.5 + 1.5 = 3 rather than 1 + 1.
                        decomposeDict[cell.Sid] += cell.Value * 0.3f;
                    }
                    else
                    {
                        decomposeDict.Add(cell.Sid, cell.Value * 0.3f);
                    }
                }
            }

            
        }
        pManager = Player.Instance.PropMgr;

        foreach (KeyValuePair<int, float> item in decomposeDict)
        {
            // Each total is truncated to int only here.
            pManager.UpdateProp((ushort)item.Key, (int)item.Value);
        }
    }

    //运行升级到下一级条件
    public Condition GetLevelCondition()
    {
        // At max level there is no next row, so an empty Condition is returned.
        if (IsMax()) return new Condition();
        ushort id = Level;
        // With t_condition 1000 and Level 3 this gives row 1003, the cost of going from level 3 to
        // 4.
        id += t_condition;
        return BaseConfig<Condition, ConditionFactory>.CreateEntity<Condition>(id);
    }
    #endregion

    #region 净化
    //净化条件
    public Condition GetRecastCondition()
    {
        return BaseConfig<Condition, ConditionFactory>.CreateEntity<Condition>(t_recastCondition);
    }

    public void RecastBytesRead(ByteArray data,bool needProp=false)
    {
        // Three unsigned bytes, each a percentage from 0 to 255 that GetEquipProperty applies.
        recastAttack = data.ReadUInt8();
        recastDefense = data.ReadUInt8();
        recastArmyCap = data.ReadUInt8();
        if (needProp)
        {
            // The recast cost is paid only when needProp is set; BytesRead leaves it false.
            GetRecastCondition().ExcuCondition();
        }
    }
    #endregion

    public HeroEquip BytesRead(ByteArray data)
    {
        // Level is set first because IsMax depends on it to tell whether three recast bytes come
        // next. Skipping or adding them would shift the ID read after them.
        Level = data.ReadUInt8();
        if (t_rating == 5 && IsMax())
        {
            RecastBytesRead(data);
        }
        ID = data.ReadInt32();
        return this;
    }
    #endregion

    public string GetIcon()
    {
        return t_icon;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _count;

    public int Count
    {
        get { return _count; }
        set { _count = value; }
    }

    int IDataDisplayIcon.GetCount()
    {
        // Reports at least 1, so a zero or negative Count still counts as one item.
        return Count < 1 ? 1 : Count;
    }

    public string GetName()
    {
        return Name;
    }

    public string GetDesc()
    {
        return Desc;
    }

    public static string GetPartDesc(HeroEquip equip)
    {
        if (equip != null)
        {
            return GetPartDesc(equip.t_type);
        }
        // A null equip gives an empty string, the same as an unknown type.
        return string.Empty;
    }

    public static string GetPartDesc(byte type)
    {
        // Cases 1 to 5 match MAIN_HAND through VICE_HAND.
        switch (type)
        {
            case 1:
                return Language.Trans("##8681");
            case 2:
                return Language.Trans("##8682");
            case 3:
                return Language.Trans("##8683");
            case 4:
                return Language.Trans("##8684");
            case 5:
                return Language.Trans("##8685");
            default:
                return string.Empty;
        }
    }
}

/*
 * Defines one buff entry loaded from a config table. Readonly t_ fields hold the table columns,
 * and the public properties expose them. Name and Des are translated through Language.Trans using
 * "##"-prefixed keys, and Des also inserts the formatted value of the linked StatusProperty.
 * CompleteTime is the only mutable state; GetRemainingtime compares it with server UTC. The static
 * GetBaseGain searches every loaded config for an entry whose data list contains a given prop sid.
 */
using Core;
using System;
using System.Collections.Generic;

public class BaseGain : BaseConfig<BaseGain, BaseGainFactory>
{
    #region SID
    /// <summary>
    /// 新手福利加成buff的sid（英雄技能）
    /// </summary>
    public const UInt16 SID_PROTECT_BUFF = 1;
    /// <summary>
    /// 科技队列加成buff的sid（建筑技能）
    /// </summary>
    public const UInt16 SID_TECQUEUE_BUFF = 3;
    /// <summary>
    /// 生产队列加成buff的sid（建筑技能）
    /// </summary>
    public const UInt16 SID_BUILDQUEUE_BUFF = 4;
    /// <summary>
    /// 狂热（封印之峡buff）
    /// </summary>
    public const UInt16 SID_CRAZE_BUFF = 60;
    /// <summary>
    /// 新手福利（封印之峡buff）
    /// </summary>
    public const UInt16 SID_NOVICE_BUFF = 50;
    /// <summary>
    /// 基础buff
    /// </summary>
    public const byte BASE_BUFF = 21;
    /// <summary>
    /// 新手福利buff
    /// </summary>
    public const byte NOVICE_BUFF = 22;
    /// <summary>
    /// 训练所buff
    /// </summary>
    public const byte TRAIN_BUFF = 23;
    /// <summary>
    /// 军团科技buff
    /// </summary>
    public const byte LEGION_TEC_BUFF = 24;
    /// <summary>
    /// 杰出事迹个人buff
    /// </summary>
    public const byte GREAT_MIRACL_PERSON_BUFF = 25;
    /// <summary>
    /// 杰出/至尊事迹全服buff
    /// </summary>
    public const byte GREAT_SMALL_MIRACL_WHOLE_BUFF = 26;
    /// <summary>
    /// 军团职位个人buff
    /// </summary>
    public const byte LEGION_POST_PERSON_BUFF = 27;
    /// <summary>
    /// 军团职位全服buff
    /// </summary>
    public const byte LEGION_POST_WHOLE_BUFF = 28;
    /// <summary>
    /// 个人buff
    /// </summary>
    public const byte PERSON_BUFF = 29;
    /// <summary>
    /// 名人堂全服buff
    /// </summary>
    public const byte CELEBRITIES_BUFF = 30;
    #endregion
    #region attribute
    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get { return Language.Trans("##" + t_name); } }
    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get { return t_icon; } }
    /// <summary>
    /// 描述
    /// </summary>
    public string Des { get { return Language.Trans("##" + t_des, PropertyValueText()); } }
    /// <summary>
    /// 预设值（穿戴装备，进入科技队列，军团科技）
    /// </summary>
    public int[] Datas { get { return t_datas; } }
    /// <summary>
    /// 属性（人物属性）
    /// </summary>
    public UInt16 Property { get { return t_property; } }
    /// <summary>
    /// 类型：1.时间加成，2.属性加成
    /// </summary>
    public int Type { get { return t_type; } }
    /// <summary>
    /// 效果类型（this.BASE_BUFF等）
    /// </summary>
    public byte EffectType { get { return t_effectType; } }
    /// <summary>
    /// 时间加成更新时间消耗
    /// </summary>
    public int RenewToken { get { return t_renewToken; } }
    /// <summary>
    /// 开始打开该功能的职位
    /// </summary>
    public byte[] OpenPosts { get { return t_openPost; } }
    /// <summary>
    /// 可续费的职位
    /// </summary>
    public byte[] RenewPosts { get { return t_renewPost; } }
    /// <summary>
    /// 优先级
    /// </summary>
    public UInt16 Priority { get { return t_priority; } }
    /// <summary>
    /// buff加成截止时间
    /// </summary>
    public int CompleteTime { set { this._completeTime = value; } get { return this._completeTime; } }
    #endregion
    #region method
    /// <summary>
    /// Subtracts the current server UTC from CompleteTime and clamps the result at zero, so an
    /// expired buff reports 0 rather than a negative value. For example, a CompleteTime of 1000
    /// with a server time of 1200 gives 0, not -200. Both values must use the same time unit.
    /// </summary>
    public virtual int GetRemainingtime()
    {
        var remainingtime = this.CompleteTime - ServerDateSync.Instance.ServerUTC;
        remainingtime = remainingtime < 0 ? 0 : remainingtime;
        return remainingtime;
    }

    ///<summary>
    /// 获预设值(此方法用于触发器特效属性中)
    /// </summary>
    public List<Prop> GetPresetProps()
    {
        var props = new List<Prop>();
        // Builds the list in Datas order by casting each entry to ushort and asking the player's
        // prop manager for that prop.
        for (int i = 0; i < this.Datas.Length; i++)
        {
            props.Add(Player.Instance.PropMgr.GetProp((ushort)this.Datas[i]));
        }
        return props;
    }
    /// <summary>
    /// 通过用prop获取baseGain（一般用于觉醒后的技能替换）
    /// </summary>
    public static BaseGain GetBaseGain(Prop prop)
    {
        // A sid of 0 stands for "no match", so a config keyed 0 can never be returned.
        var sid = (UInt16)0;
        // The loops never break, so if several configs list the same prop sid, the last matching
        // config in iteration order wins.
        foreach (var item in BaseGain.GetConfigs())
        {
            foreach (var data in item.Value.t_datas)
            {
                if (data == prop.Sid)
                {
                    sid = item.Key;
                }
            }
        }
        // Creates a fresh entity from the found sid rather than returning the dictionary value, or
        // returns null when nothing matched.
        return sid == 0 ? null : BaseGain.CreateEntity(sid);
    }
    /// <summary>
    /// 获取buff属性
    /// </summary>
    public StatusProperty GetStatusProperty()
    {
        // A Property of 0 means the buff has no status property, so callers must handle a null
        // result.
        if (this.Property != 0)
        {
            return BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity(this.Property);
        }
        return null;
    }

    /// <summary>
    /// 获取属性值文字
    /// </summary>
    public string PropertyValueText()
    {
        // Looks up the StatusProperty by Property and formats its Type and Value into text. Des
        // passes this text to the translation as an argument. Unlike GetStatusProperty, this
        // method does not check for a Property of 0 before dereferencing.
        var pro = BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity(this.Property);
        return StatusProperty.GetValueDescription(pro.Type, pro.Value);
    }
    #endregion
    #region 配表
    /// <summary>
    /// Readonly table columns that back the public properties. Nothing in this class assigns them.
    /// </summary>
    private readonly string t_name;
    private readonly string t_icon;
    private readonly string t_des;
    private readonly int[] t_datas;
    private readonly UInt16 t_property;
    private readonly int t_type;
    private readonly byte t_effectType;
    private readonly int t_renewToken;
    private readonly byte[] t_openPost;
    private readonly byte[] t_renewPost;
    private readonly UInt16 t_priority;
    /// <summary>
    /// The only writable field. It is set through CompleteTime and read by GetRemainingtime.
    /// </summary>
    private int _completeTime;
    #endregion
}

/*
 * Combines a legion technology config entry with its current level. Init turns the t_property id
 * list into StatusProperty entities, and the property methods sum them at the current level and at
 * the next level. SetLevel stores a new level, has Player recompute its status properties, and
 * dispatches the tech sid. Conditions come from t_condition: the unlock check uses it as is, and
 * the next-level condition adds the level to it. m_properties is only set by Init, so Init must
 * run before any property method.
 */
using System.Collections.Generic;
using Core;

public class LegionTech : BaseConfig<LegionTech, LegionTechFactory>
{
    public readonly string t_name;

    protected readonly string t_desc;

    protected readonly string t_icon;

    protected readonly byte t_maxLevel;

    /// <summary>
    /// The base condition sid; 0 means the tech has no upgrade conditions.
    /// </summary>
    protected readonly ushort t_condition;

    protected readonly string t_property;

    protected StatusProperty[] m_properties;

    protected readonly string t_des = "";

    protected byte _level = 0;

    public string Name
    {
        get
        {
            return Language.Trans("##" + t_name);
        }
    }
    ///<summary>
    ///   <para>科技简介。</para>
    ///</summary>
    public string Desc
    {
        get
        {
            return Language.Trans("##" + t_desc);
        }
    }
    public string Icon
    {
        get
        {
            return this.t_icon;
        }
    }
    public byte MaxLevel
    {
        get
        {
            return this.t_maxLevel;
        }
    }
    public string Des
    {
        get
        {
            return Language.Trans("##" + t_des);
        }
    }

    ///<summary>
    ///   <para>获取科技等级。</para>
    ///</summary>
    public byte Level
    {
        get
        {
            return this._level;
        }
    }

    ///<summary>
    ///   <para>数据初始化。</para>
    ///</summary>
    public override void Init()
    {
        if (!string.IsNullOrEmpty(t_property))
        {
            int[] idxs = ConfigUtils.ParseIntArr(t_property);
            m_properties = new StatusProperty[idxs.Length];
            for (int i = 0; i < idxs.Length; ++i)
            {
                // Each parsed integer is used as a StatusProperty sid.
                m_properties[i] = StatusProperty.CreateEntity((ushort)idxs[i]);
            }
        }
        else
        {
            m_properties = new StatusProperty[0];
        }
    }

    public bool IsMax()
    {
        // An exact equality test: level 3 with a max of 3 returns true.
        return this._level == t_maxLevel;
    }

    ///<summary>
    ///   <para>设置当前等级。</para>
    ///</summary>
    ///<param name="value"></param>
    public void SetLevel(int value)
    {
        // Returning early skips the Player recompute and the event when nothing changes.
        if (value == this._level)
            return;

		// The cast keeps only the low 8 bits, so 256 becomes 0. The level is stored before the
		// recompute so that Player reads the new value.
		this._level = (byte)value;
		Player.Instance.UpdateStatusProperty(false, false, false);
		CMDCenter.DispatchCmd("LegionTech_TechLevel_Changed", this.sid);
    }

    ///<summary>
    ///   <para>军团科技升级。</para>
    ///</summary>
    public virtual void LevelUP()
    {
        // Goes through SetLevel, so the recompute and the event happen as for any other level
        // change.
        this.SetLevel(this._level + 1);
    }

    ///<summary>
    ///   <para>获取当前科技需要的条件。</para>
    ///</summary>
    public LegionTechCondition GetCondittion()
    {
        // With t_condition 500 and level 2, the condition sid is 502. A value of 0 or a maxed tech
        // gives an empty condition instead.
        if (this.t_condition == 0 || this.IsMax())
            return new LegionTechCondition();
        ushort condition_sid = (ushort)(this.Level + this.t_condition);
        return Condition.CreateEntity<LegionTechCondition>(condition_sid);
    }

    public LegionTechCondition GetUnlockCondition()
    {
        // Uses t_condition as is, the same sid that GetCondittion gives at level 0.
        return Condition.CreateEntity<LegionTechCondition>(this.t_condition);
    }

    ///<summary>
    ///   <para>科技是否解锁。</para>
    ///</summary>
    public bool IsUnlock()
    {
        // A level above 0 means unlocked without building the condition.
        return this._level > 0 || this.GetUnlockCondition().TestTechnology();
    }

    ///<summary>
    ///   <para>获取科技的属性加成。</para>
    ///</summary>
    public StatusPropertyCollect GetStatusProperty()
    {
        StatusPropertyCollect output = new StatusPropertyCollect();
        for (int i = 0; i < m_properties.Length; ++i)
        {
            // Level 1 reads index 0; at level 0 the index passed is -1.
            output += m_properties[i].SetIndex((short)(this.Level - 1));
        }
        return output;
    }

    public StatusPropertyCollect GetNextStatusProperty()
    {
        // At max there is no next level, so the current values are returned.
        if (this.IsMax())
            return this.GetStatusProperty();
        StatusPropertyCollect output = new StatusPropertyCollect();
        for (int i = 0; i < m_properties.Length; ++i)
        {
            // Index Level holds the values for level + 1.
            output += m_properties[i].SetIndex((short)this.Level);
        }
        return output;
    }

    public List<Core.Pair<string, string>> GetIncreaseStatusDesc()
    {
        if (this.IsMax())
            return new List<Core.Pair<string, string>>();
        // The next totals minus the current ones give just what the upgrade adds.
        StatusPropertyCollect diff = GetNextStatusProperty() - GetStatusProperty();
        return diff.GetAllDescriptions(false);
    }

    public static LegionTech Decode(ByteArray data)
    {
        ushort sid = data.ReadUInt16();
        // The level is written directly instead of through SetLevel, so decoding triggers no
        // Player recompute and no event.
        LegionTech tech = CreateEntity(sid);
        tech._level = data.ReadUInt8();
        return tech;
    }
}

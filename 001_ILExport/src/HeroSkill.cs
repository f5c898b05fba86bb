/*
 * A hero skill config whose Init turns the t_property ids into StatusProperty entities, after
 * which a level selects an index into each one. GetSkillProperty, GetNextSkillProperty and
 * MaxLevelDesc add the properties at index Level-1, Level and t_maxLevel-1 into a
 * StatusPropertyCollect. The Desc variants put that collection's unique description, color-tagged,
 * into the translated t_desc text. Init must run before any of these, since they loop over
 * m_property. Level starts at 1 and changes only through BytesRead, LevelUp or CreateMaxSkill.
 */
using Core;


public class HeroSkill : BaseConfig<HeroSkill, HeroSkillFactory>
{
    public readonly string t_name;
    public virtual string Name
    {
        get { return Language.Trans("##" + t_name); }
    }

    public readonly string t_icon;

    public readonly byte t_maxLevel;

    protected readonly ushort[] t_property;

    protected StatusProperty[] m_property;

    protected readonly ushort t_condition;

    protected readonly string t_desc;

    protected byte m_level = 1;
    public byte Level { protected set { m_level = value; } get { return m_level; } }

    /// <summary>
    /// 描述
    /// </summary>
    public string Desc { 
        get 
        {
            Pair<string, string> des = GetSkillProperty().GetUniqueDescription();
            // When there is no unique description, an empty string is still wrapped in the white
            // color tag, so the translated text always receives one argument.
            return Language.Trans("##" + t_desc, string.Format("<color=white>  {0}</color>", des == null ? "" : des.Value));
        } 
    }

    public string MaxLevelDesc
    {
        get
        {
            StatusPropertyCollect collect = new StatusPropertyCollect();
            for (int i = 0; i < m_property.Length; i++)
            {
                // With t_maxLevel 5 each property is read at index 4, the same index
                // GetSkillProperty uses when Level is 5.
                collect += m_property[i].SetIndex((short)(t_maxLevel - 1));
            }
            Pair<string, string> des = collect.GetUniqueDescription();
            return Language.Trans("##" + t_desc, string.Format("<color=white>  {0}</color>", des == null ? "" : des.Value));
        }
    }

    public string NextDesc
    {
        get
        {
            Pair<string, string> des = GetNextSkillProperty().GetUniqueDescription();
            return Language.Trans("##" + t_desc, string.Format("<color=#cff0b2ff>  {0}</color>", des == null ? "" : des.Value));
        }
    }

    /// <summary>
    /// m_property is filled from t_property, or left empty when it is absent. The description and
    /// property methods loop over it.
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
        else
        {
            // The empty array keeps the property and description loops from failing when
            // t_property is absent.
            m_property = new StatusProperty[0];
        }
    }

    public bool IsMax()
    {
        return Level == t_maxLevel;
    }

    public Condition GetCondition()
    {
        // The condition id is offset by the current level: with t_condition 300 and Level 2 the
        // lookup id is 302.
        return BaseConfig<Condition, ConditionFactory>.CreateEntity<Condition>((ushort)(Level + t_condition));
    }

    public StatusPropertyCollect GetSkillProperty()
    {
        StatusPropertyCollect collect = new StatusPropertyCollect();
        for (int i = 0; i < m_property.Length; i++)
        {
            // Level is one-based and the index zero-based, so Level 1 reads index 0.
            collect += m_property[i].SetIndex((short)(Level - 1));
        }
        return collect;
    }

    public StatusPropertyCollect GetNextSkillProperty()
    {
        StatusPropertyCollect collect = new StatusPropertyCollect();
        for (int i = 0; i < m_property.Length; i++)
        {
            // Level itself, without the -1, is the zero-based index of the next level: at Level 3
            // it reads index 3, the fourth entry.
            collect += m_property[i].SetIndex(Level);
        }
        return collect;
    }

    public virtual void LevelUp()
    {
        // The condition is executed before the increment, so GetCondition looks up the id for the
        // level being left.
        GetCondition().ExcuCondition();
        Level++;
    }

    public HeroSkill BytesRead(ByteArray data)
    {
        // Only the level is read from the stream, as one byte; the rest of the skill comes from
        // its config.
        Level = data.ReadUInt8();
        return this;
    }

    public static HeroSkill CreateMaxSkill(ushort sid)
    {
        var sk = CreateEntity(sid);
        // Setting Level to t_maxLevel makes IsMax return true and GetNextSkillProperty read one
        // index past the max level.
        sk.Level = sk.t_maxLevel;
        return sk;
    }
}

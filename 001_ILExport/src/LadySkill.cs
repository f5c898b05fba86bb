/*
 * Defines skill configs whose stat bonus is built from t_property in Init, while Lady sets
 * UnlockIntimacy and Unlock on each instance.
 */
using Core;

/// <summary>
/// 客人妹子技能配置
/// </summary>
public class LadySkillFacotry : ConfigFactory<LadySkillFacotry>
{

}

public class LadySkill : BaseConfig<LadySkill, LadySkillFacotry>
{
    public readonly string icon;
    public readonly string t_name;
    public readonly string t_desc;
    protected ushort t_property;
    public StatusProperty Property { get; private set; }
    public int UnlockIntimacy { set; get; }
    public bool Unlock { set; get; }


    public string Name
    {
        get
        {
            return Language.Trans("##" + t_name);
        }
    }

    public string Desc
    {
        get
        {
            // The property's description value is passed as the format argument of the translated
            // text.
            return Language.Trans("##" + t_desc, StatusProperty.GetConfig(t_property).GetDescription().Value);
        }
    }

    public override void Init()
    {
        base.Init();

        Property = StatusProperty.CreateEntity(t_property);
    }
}

using Core;

/// <summary>
/// 玩家国籍
/// </summary>
public class Country : BaseConfig<Country, CountryFactory>
{
    /// <summary>
    /// 国籍名字 语言索引
    /// </summary>
    protected readonly string t_name;

    /// <summary>
    /// 国籍名字
    /// </summary>
    public string Name
    {
        get
        {
            // t_name holds the key without the "##" prefix, which is added before translation.
            return Core.Language.Trans("##" + t_name);
        }
    }

    /// <summary>
    /// 国籍图标
    /// </summary>
    protected readonly string t_icon;

    public string Icon
    {
        get
        {
            return t_icon;
        }
    }
}

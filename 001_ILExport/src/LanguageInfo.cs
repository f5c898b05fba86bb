/*
 * Describes one language from a config row: a name translated through Language.Trans, plus icon,
 * code and path strings returned as stored.
 */
using UnityEngine;
using Core;

public class LanguageInfoFactory : ConfigFactory<LanguageInfoFactory> { }

public class LanguageInfo: BaseConfig<LanguageInfo,LanguageInfoFactory>
{
    #region 配置表属性
    protected readonly string t_name;
    public string Name
    {
        get { return Language.Trans("##" + t_name); }
    }

    protected readonly string t_icon;
    public string Icon
    {
        get { return t_icon; }
    }

    protected readonly string t_code;
    public string Code
    {
        get { return t_code; }
    }

    protected readonly string t_path;
    public string Path
    {
        get { return t_path; }
    }

    protected readonly byte t_support;
    public bool IsSupport
    {
        // A stored 0 means supported; any other value means not.
        get { return t_support == 0; }
    }
    #endregion
}

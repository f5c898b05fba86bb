/*
 * Config record holding a hero sid and a text value, both read-only. The text starts as an empty
 * string, not null.
 */
using Core;

public class LoadConfigModel : BaseConfig<LoadConfigModel, LoadConfigFactory>
{
    /// <summary>
    /// 英雄sid
    /// </summary>
    private ushort heroSid;

    public ushort HeroSid
    {
        get { return heroSid; }
    }

    /// <summary>
    /// 语言id
    /// </summary>
    private string text = string.Empty;
    public string Text
    {
        get { return text; }
    }

    public LoadConfigModel() : base()
    {

    }
}

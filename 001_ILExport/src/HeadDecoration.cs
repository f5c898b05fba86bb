/*
 * Two read-only config records, one for head decorations and one for head photos, each exposing a
 * translated name plus raw icon, VIP requirement, gold price and position values through getters.
 * The t_ fields are readonly and no code in these classes assigns them. Name prefixes the stored
 * key with "##" before handing it to Language.Trans.
 */
using Core;

public class HeadDecoration : BaseConfig<HeadDecoration, HeadDecorationFactory>
{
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

    /// <summary>
    /// The stored byte is widened on read, so NeedVipLevel only ranges from 0 to 255 despite its
    /// ushort type.
    /// </summary>
    protected readonly byte t_needVipLevel;
    public ushort NeedVipLevel
    {
        get { return t_needVipLevel; }
    }

    protected readonly int t_goldPrice;
    public int GoldPrice
    {
        get { return t_goldPrice; }
    }

    /// <summary>
    /// Position is stored as a byte and widened to int, so it also stays within 0 to 255.
    /// </summary>
    protected readonly byte t_position;
    public int Position
    {
        get { return t_position; }
    }
}

public class HeadPhoto : BaseConfig<HeadPhoto, HeadPhotoFactory>
{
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

    protected readonly ushort t_heroSid;
    public ushort HeroSid
    {
        get { return t_heroSid; }
    }

    protected readonly byte t_needVipLevel;
    public ushort NeedVipLevel
    {
        get { return t_needVipLevel; }
    }

    protected readonly int t_goldPrice;
    public int GoldPrice
    {
        get { return t_goldPrice; }
    }

    protected readonly byte t_position;
    public int Position
    {
        get { return t_position; }
    }

}

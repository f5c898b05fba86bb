using Core;

/// <summary>
/// Feeds experience props to a hero; each prop gives its value in experience.<para />
/// request: hero sid(u16), prop sid(u16), count(i32)<para />
/// response: code
/// </summary>
public class RqtHeroUpgrade : MyNetRequester
{
    public const byte TYPE = 1;

    private Hero _hero;
    private Prop _prop;
    private int _count;

    public RqtHeroUpgrade(Hero hero, Prop prop, int count) : base(NetChannels.Hero, NetConnectName.Default)
    {
        _hero = hero;
        _prop = prop;
        _count = count;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_hero.Sid);
        data.WriteUInt16(_prop.Sid);
        data.WriteInt32(_count);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.PropMgr.UpdateProp(_prop.Sid, -_count);
            _hero.AddExp(_prop.value * _count);
        }
        return null;
    }
}

using Core;

/// <summary>
/// Buys experience props with coin and feeds them to a hero at once.<para />
/// request: hero sid(u16), prop sid(u16), count(i32)<para />
/// response: code, gold(i32)
/// </summary>
public class RqtHeroGlodUpgrade : MyNetRequester
{
    public const byte TYPE = 2;

    private Hero _hero;
    private Prop _prop;
    private int _count;

    public RqtHeroGlodUpgrade(Hero hero, Prop prop, int count) : base(NetChannels.Hero, NetConnectName.Default)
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
            Player.Instance.SetGold(data.ReadInt32());
            _hero.AddExp(_prop.value * _count);
        }
        return null;
    }
}

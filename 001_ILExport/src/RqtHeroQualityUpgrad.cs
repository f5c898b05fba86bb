using Core;

/// <summary>
/// Raises a hero one quality step, paying the step's condition (Hero.QualityUp).<para />
/// request: hero sid(u16)<para />
/// response: code
/// </summary>
public class RqtHeroQualityUpgrad : MyNetRequester
{
    public const byte TYPE = 3;

    private Hero _hero;

    public RqtHeroQualityUpgrad(Hero hero) : base(NetChannels.Hero, NetConnectName.Default)
    {
        _hero = hero;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_hero.Sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            _hero.QualityUp();
        }
        return null;
    }
}

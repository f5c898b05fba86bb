using Core;

/// <summary>
/// Recruits a hero whose unlock condition is met, paying that condition.<para />
/// request: hero sid(u16)<para />
/// response: code
/// </summary>
public class RqtHeroUnlock : MyNetRequester
{
    public const byte TYPE = 5;

    private Hero _hero;

    public RqtHeroUnlock(Hero hero) : base(NetChannels.Hero, NetConnectName.Default)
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
            BaseConfig<Condition, ConditionFactory>.CreateEntity(_hero.t_unlockCondition).ExcuCondition();
            Player.Instance.HeroMgr.AddHero(_hero.Sid);
        }
        return null;
    }
}

using Core;

/// <summary>
/// Raises one skill of a hero a level, paying the level's condition (HeroSkill.LevelUp).<para />
/// request: hero sid(u16), skill sid(u16)<para />
/// response: code
/// </summary>
public class RqtHeroSkillUpgrad : MyNetRequester
{
    public const byte TYPE = 4;

    private ushort _heroSid;
    private ushort _skillSid;

    public RqtHeroSkillUpgrad(ushort heroSid, ushort skillSid) : base(NetChannels.Hero, NetConnectName.Default)
    {
        _heroSid = heroSid;
        _skillSid = skillSid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_heroSid);
        data.WriteUInt16(_skillSid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.HeroMgr.GetHero(_heroSid).LeveupSkill(_skillSid);
        }
        return null;
    }
}

using Core;

/// <summary>
/// Takes an item off a hero back into the bag.<para />
/// request: hero sid(u16), equipment id(i32)<para />
/// response: code
/// </summary>
public class RqtHeroEquipUnload : MyNetRequester
{
    public const byte TYPE = 2;

    private Hero _hero;
    private HeroEquip _equip;

    public RqtHeroEquipUnload(Hero hero, HeroEquip equip) : base(NetChannels.HeroEquip, NetConnectName.Default)
    {
        _hero = hero;
        _equip = equip;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_hero.Sid);
        data.WriteInt32(_equip.ID);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            _hero.UnWearEquip(_equip.t_type);
        }
        return null;
    }
}

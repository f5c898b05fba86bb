using Core;

/// <summary>
/// Puts an item from the bag on a hero's empty slot.<para />
/// request: hero sid(u16), equipment id(i32)<para />
/// response: code
/// </summary>
public class RqtHeroEquipWear : MyNetRequester
{
    public const byte TYPE = 1;

    private Hero _hero;
    private HeroEquip _equip;

    public RqtHeroEquipWear(Hero hero, HeroEquip equip) : base(NetChannels.HeroEquip, NetConnectName.Default)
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
            _hero.WearEquip(_equip.ID);
        }
        return null;
    }
}

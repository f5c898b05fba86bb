using Core;

/// <summary>
/// Puts an item from the bag on a hero in place of the one worn in that slot, which goes back to
/// the bag.<para />
/// request: hero sid(u16), equipment id(i32)<para />
/// response: code
/// </summary>
public class RqtHeroEquipReplace : MyNetRequester
{
    public const byte TYPE = 3;

    private Hero _hero;
    private HeroEquip _equip;

    public RqtHeroEquipReplace(Hero hero, HeroEquip equip) : base(NetChannels.HeroEquip, NetConnectName.Default)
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
            // WearEquip returns the item already in the slot to the bag.
            _hero.WearEquip(_equip.ID);
        }
        return null;
    }
}

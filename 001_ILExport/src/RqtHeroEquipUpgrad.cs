using Core;

/// <summary>
/// Raises an item a level, paying the level's condition; hero is the one wearing it, or null for
/// an item in the bag.<para />
/// request: equipment id(i32), hero sid(u16, 0 for the bag)<para />
/// response: code
/// </summary>
public class RqtHeroEquipUpgrad : MyNetRequester
{
    public const byte TYPE = 4;

    private HeroEquip _equip;
    private Hero _hero;

    public RqtHeroEquipUpgrad(HeroEquip equip, Hero hero) : base(NetChannels.HeroEquip, NetConnectName.Default)
    {
        _equip = equip;
        _hero = hero;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_equip.ID);
        data.WriteUInt16(_hero == null ? (ushort)0 : _hero.Sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // A worn item goes through its hero, which also refreshes the hero's properties.
            if (_hero != null && _hero.IsWearEquip(_equip))
            {
                _hero.LeveupEquip(_equip.t_type);
            }
            else
            {
                _equip.LevelUp();
            }
        }
        return null;
    }
}

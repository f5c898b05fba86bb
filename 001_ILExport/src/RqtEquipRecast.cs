using Core;

/// <summary>
/// Recasts a top item, paying the recast condition; the server rolls the new attack, defense and
/// army cap. hero is the one wearing it, or null for an item in the bag.<para />
/// request: equipment id(i32), hero sid(u16, 0 for the bag)<para />
/// response: code, attack(u8), defense(u8), army cap(u8)
/// </summary>
public class RqtEquipRecast : MyNetRequester
{
    public const byte TYPE = 5;

    private HeroEquip _equip;
    private Hero _hero;

    public RqtEquipRecast(HeroEquip equip, Hero hero) : base(NetChannels.HeroEquip, NetConnectName.Default)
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
            if (_hero != null && _hero.IsWearEquip(_equip))
            {
                _hero.RecastEquipBytesRead(_equip.t_type, data);
            }
            else
            {
                _equip.RecastBytesRead(data, true);
            }
        }
        return null;
    }
}

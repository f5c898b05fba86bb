using Core;

/// <summary>
/// Breaks an item from the bag down into props (HeroEquip.ExcuDecompose).<para />
/// request: equipment id(i32)<para />
/// response: code
/// </summary>
public class RqtEquipDecompose : MyNetRequester
{
    public const byte TYPE = 6;

    private HeroEquip _equip;

    public RqtEquipDecompose(HeroEquip equip) : base(NetChannels.HeroEquip, NetConnectName.Default)
    {
        _equip = equip;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_equip.ID);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.EquipMgr.RemoveEquip(_equip.ID);
            _equip.ExcuDecompose();
        }
        return null;
    }
}

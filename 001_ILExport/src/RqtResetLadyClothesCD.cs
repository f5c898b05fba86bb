using Core;

/// <summary>
/// Ends a lady's outfit cooldown for coin (Lady.GetClothesCDCost).<para />
/// request: lady sid(u16)<para />
/// response: code, gold(i32)
/// </summary>
public class RqtResetLadyClothesCD : MyNetRequester
{
    public const byte TYPE = 5;

    private ushort _ladySid;

    public RqtResetLadyClothesCD(ushort ladySid) : base(NetChannels.Lady, NetConnectName.Default)
    {
        _ladySid = ladySid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_ladySid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            Player.Instance.LadyMgr.GetLady(_ladySid).ClothesCD = 0;
        }
        return null;
    }
}

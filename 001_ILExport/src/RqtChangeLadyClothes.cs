using Core;

/// <summary>
/// Changes a lady's outfit; the panel has already set the new index, and the change starts the
/// outfit cooldown.<para />
/// request: lady sid(u16), outfit index(u8)<para />
/// response: code, cooldown end(i32, server time)
/// </summary>
public class RqtChangeLadyClothes : MyNetRequester
{
    public const byte TYPE = 4;

    private ushort _ladySid;
    private byte _clothesIndex;

    public RqtChangeLadyClothes(ushort ladySid, byte clothesIndex) : base(NetChannels.Lady, NetConnectName.Default)
    {
        _ladySid = ladySid;
        _clothesIndex = clothesIndex;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_ladySid);
        data.WriteUInt8(_clothesIndex);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Lady lady = Player.Instance.LadyMgr.GetLady(_ladySid);
            lady.ClothesIndex = _clothesIndex;
            lady.ClothesCD = data.ReadInt32();
        }
        return null;
    }
}

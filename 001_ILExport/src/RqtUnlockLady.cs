using Core;

/// <summary>
/// Unlocks a lady whose unlock condition is met (LadyManager.TestUnlockLady).<para />
/// request: lady sid(u16)<para />
/// response: code, the lady's record (Lady.BytesRead)
/// </summary>
public class RqtUnlockLady : MyNetRequester
{
    public const byte TYPE = 1;

    private ushort _ladySid;

    public ushort LadySid
    {
        get { return _ladySid; }
    }

    public RqtUnlockLady(ushort ladySid) : base(NetChannels.Lady, NetConnectName.Default)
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
            // Reading the record marks the lady unlocked.
            Player.Instance.LadyMgr.GetLady(_ladySid).BytesRead(data);
        }
        return null;
    }
}

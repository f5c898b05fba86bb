using Core;

/// <summary>
/// Visits a lady; a visit may give a buff, which starts at once.<para />
/// request: lady sid(u16)<para />
/// response: code, buff sid(u16, 0 for none), then for a buff its duration in seconds(i32)
/// </summary>
public class RqtVisitLady : MyNetRequester
{
    public const byte TYPE = 2;

    private ushort _ladySid;
    private ushort _buffSid;
    private int _buffDuration;

    public ushort LadySid
    {
        get { return _ladySid; }
    }

    public ushort BuffSid
    {
        get { return _buffSid; }
    }

    public int BuffDuration
    {
        get { return _buffDuration; }
    }

    public RqtVisitLady(ushort ladySid) : base(NetChannels.Lady, NetConnectName.Default)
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
            _buffSid = data.ReadUInt16();
            if (_buffSid != 0)
            {
                _buffDuration = data.ReadInt32();
                Player.Instance.BaseGainMgr.UpdateUserBuffBySid(_buffSid, ServerDateSync.Instance.ServerUTC + _buffDuration);
            }
        }
        return null;
    }
}

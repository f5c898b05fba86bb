using Core;

/// <summary>
/// Saves an optional tutorial step as done (its bit of the free-guide state).<para />
/// request: guide sid(ushort)<para />
/// response: code
/// </summary>
public class RqtFreeGuid : MyNetRequester
{
    public const byte TYPE = 12;

    private ushort guideSid;

    public RqtFreeGuid(ushort guideSid) : base(NetChannels.PlayerInfo, NetConnectName.Default)
    {
        this.guideSid = guideSid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(guideSid);
    }
}

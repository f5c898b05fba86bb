using Core;

/// <summary>
/// Saves the forced tutorial step just finished, so a later login resumes after it.<para />
/// request: guide sid(ushort)<para />
/// response: code
/// </summary>
public class RqtForceGuide : MyNetRequester
{
    public const byte TYPE = 11;

    private ushort guideSid;

    public RqtForceGuide(ushort guideSid) : base(NetChannels.PlayerInfo, NetConnectName.Default)
    {
        this.guideSid = guideSid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(guideSid);
    }
}

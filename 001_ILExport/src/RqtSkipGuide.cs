using Core;

/// <summary>
/// Skips the rest of the forced tutorial by saving its last step.<para />
/// request: guide sid(int)<para />
/// response: code
/// </summary>
public class RqtSkipGuide : MyNetRequester
{
    public const byte TYPE = 13;

    private int guideSid;

    public RqtSkipGuide(int guideSid) : base(NetChannels.PlayerInfo, NetConnectName.Default)
    {
        this.guideSid = guideSid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(guideSid);
    }
}

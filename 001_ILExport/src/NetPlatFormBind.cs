/*
 * Sends a bind sid, token and platform id, and on success records the platform id locally under
 * that bind sid.
 */
using Core;

/// <summary>
/// Links a platform account to this player.<para />
/// request: bind sid(byte), token(string), platform id(string)<para />
/// response: code
/// </summary>
public class NetPlatFormBind : MyNetRequester
{
    public const byte TYPE = 1;

    private byte bindSid;
    private string token;
    private string platformId;

    public NetPlatFormBind(byte bindSid, string token, string platformId) : base(NetChannels.PlatFormBind, NetConnectName.Default)
    {
        this.bindSid = bindSid;
        this.token = token;
        this.platformId = platformId;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8(bindSid);
        data.WriteUTF8(token);
        data.WriteUTF8(platformId);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        // The local binding changes only when the code is 0. The token is sent to the server but
        // is not stored locally.
        if (_code == 0)
        {
            Player.Instance.IdBindingManager.BindPlatFormId(bindSid, platformId);
        }
        return null;
    }
}

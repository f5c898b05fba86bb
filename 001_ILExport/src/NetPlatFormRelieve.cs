using Core;

/// <summary>
/// Unlinks the platform account of one bind sid.<para />
/// request: bind sid(byte)<para />
/// response: code
/// </summary>
public class NetPlatFormRelieve : MyNetRequester
{
    public const byte TYPE = 2;

    private byte bindSid;

    public NetPlatFormRelieve(byte bindSid) : base(NetChannels.PlatFormBind, NetConnectName.Default)
    {
        this.bindSid = bindSid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8(bindSid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.IdBindingManager.RelieveBind(bindSid);
        }
        return null;
    }
}

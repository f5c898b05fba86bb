using Core;

/// <summary>
/// Asks for the time-limited activities open or coming today.<para />
/// request: type(i32), 0 for all<para />
/// response: code, activity list (as LimitActivityManager.ReadDatas reads it)
/// </summary>
public class NetGetTimeLimitData : MyNetRequester
{
    public const byte TYPE = 1;

    private int type;

    public NetGetTimeLimitData(int type) : base(NetChannels.TimeLimitActivity, NetConnectName.Default)
    {
        this.type = type;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(type);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.FixedActivityMgr.ReadDatas(data);
        }
        return null;
    }
}

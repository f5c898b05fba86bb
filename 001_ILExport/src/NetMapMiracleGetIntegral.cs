using Core;

/// <summary>
/// 奇迹占领积分排行: the same request as NetMapGetMiracleIntegral, whose reply is read in full here:
/// the point total, then the legions' occupation score list.<para />
/// request: miracle sid(byte)<para />
/// response: code, points(int), count(byte), rows (as MapMiracleOccupyIntegralData.BytesRead)
/// </summary>
public class NetMapMiracleGetIntegral : MyNetRequester
{
    public const byte TYPE = NetMapGetMiracleIntegral.TYPE;

    private byte sid;

    public NetMapMiracleGetIntegral(byte sid) : base(NetChannels.Miracle, NetConnectName.Default)
    {
        this.sid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8(sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            MapMiracleManager.Instance.BytesOccupyIntegral(data);
        }
        return null;
    }
}

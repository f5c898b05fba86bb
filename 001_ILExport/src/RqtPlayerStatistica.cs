using Core;

/// <summary>
/// Asks for the player's fight statistics.<para />
/// request: empty<para />
/// response: code, count(byte), then per entry a statistic type(byte) and value(int)
/// </summary>
public class RqtPlayerStatistica : MyNetRequester
{
    public const byte TYPE = 2;

    public RqtPlayerStatistica() : base(NetChannels.PlayerInfo, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.StatisticaMgr.BytesRead(data);
            CMDCenter.DispatchCmd(CMDDef.PlayerStatistica);
        }
        return null;
    }
}

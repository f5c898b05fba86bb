using Core;

/// <summary>
/// 排行榜主界面：每种排行的第一名<para />
/// response: code, overview (as RankManager.ReadByteByTotal reads it)
/// </summary>
public class RqtTotalRank : MyNetRequester
{
    public const byte TYPE = 1;

    public RqtTotalRank() : base(NetChannels.Rank, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.RankMgr.ReadByteByTotal(data);
        }
        return null;
    }
}

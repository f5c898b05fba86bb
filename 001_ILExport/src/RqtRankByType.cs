/*
 * Requests the ranking page for one rank type and, on code 0, hands the reply to the rank manager.
 */
using Core;

/// <summary>
/// 一种排行榜的排名页<para />
/// request: rank type(byte)<para />
/// response: code, page (as RankDataPage.ReadByte reads it)
/// </summary>
public class RqtRankByType : MyNetRequester
{
    public const byte TYPE = 2;

    private byte rankType;

    public RqtRankByType(byte rankType) : base(NetChannels.Rank, NetConnectName.Default)
    {
        this.rankType = rankType;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8(rankType);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The rank manager's own RefreshTime is passed back into it together with the reply
            // data.
            Player.Instance.RankMgr.ReadByteByType(data, Player.Instance.RankMgr.RefreshTime);
        }
        return null;
    }
}

using Core;

/// <summary>
/// Asks for the player's own place in one rank list.<para />
/// request: rank type(byte)<para />
/// response: code, place(int)
/// </summary>
public class RqtGetMyRank : MyNetRequester
{
    public const byte TYPE = 3;

    private int rankType;

    public RqtGetMyRank(int rankType) : base(NetChannels.Rank, NetConnectName.Default)
    {
        this.rankType = rankType;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8((byte)rankType);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.RankMgr._myRank[rankType] = data.ReadInt32();
            CMDCenter.DispatchCmd(CMDDef.Rank_Refresh);
        }
        return null;
    }
}

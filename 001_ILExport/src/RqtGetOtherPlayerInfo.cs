/*
 * Fetches another player's profile and broadcasts it through CMDCenter instead of storing it on
 * Player.
 */
using Core;

/// <summary>
/// 查看玩家信息: another player's profile.<para />
/// request: player id(int)<para />
/// response: code, profile (as OtherPlayerInfo.BytesRead)
/// </summary>
public class RqtGetOtherPlayerInfo : MyNetRequester
{
    public const byte TYPE = 7;

    private int playerId;

    public RqtGetOtherPlayerInfo(int playerId) : base(NetChannels.PlayerInfo, NetConnectName.Default)
    {
        this.playerId = playerId;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(playerId);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The profile object is seeded with the id this request sent and then fills itself
            // from the reply; listeners of Get_Other_PlayerInfo receive the result.
            CMDCenter.DispatchCmd(CMDDef.Get_Other_PlayerInfo, new OtherPlayerInfo(playerId).BytesRead(data));
        }
        return null;
    }
}

/*
 * Asks the legion channel for the recent war messages of the player's own legion and, on a zero
 * result code, has LegionSelf decode them from the reply.
 */
using Core;

/// <summary>
/// 军团最近战况<para />
/// request:空<para />
/// response:数量(byte)+消息...
/// </summary>
public class RqtGetLegionRecentWar : MyNetRequester
{
    public const byte TYPE = 36;

    public RqtGetLegionRecentWar()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.LegionMgr.Self.DecodeWarMsgList(data);
        }
        return null;
    }
}

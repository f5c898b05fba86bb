/*
 * Asks for the latest war report of the player's legion; the request has no body, and on code 0
 * the legion record reads the rest of the reply through DecodeLastWarMsg.
 */
using Core;

/// <summary>
/// 军团最近一条战况<para />
/// request:空<para />
/// response:是否最新(byte)+消息
/// </summary>
public class RqtGetLastLegionRecentWar : MyNetRequester
{
    public const byte TYPE = 37;

    public RqtGetLastLegionRecentWar()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.LegionMgr.Self.DecodeLastWarMsg(data);
        }
        return null;
    }
}

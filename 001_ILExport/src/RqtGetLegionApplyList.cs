/*
 * Fetches the applications to join the player's legion; no body is sent, and on code 0 the legion
 * record parses the reply via DecodeApplyList.
 */
using Core;

/// <summary>
/// 军团申请名单<para />
/// request:空<para />
/// response:数量(byte)+申请...
/// </summary>
public class RqtGetLegionApplyList : MyNetRequester
{
    public const byte TYPE = 7;

    public RqtGetLegionApplyList()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.LegionMgr.Self.DecodeApplyList(data);
        }
        return null;
    }
}

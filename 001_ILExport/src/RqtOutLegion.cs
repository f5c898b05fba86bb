/*
 * Leaves the current legion; the reply is empty, so on a zero result code the whole legion manager
 * is cleared locally.
 */
using Core;

/// <summary>
/// 退出军团<para />
/// request:空<para />
/// response:空
/// </summary>
public class RqtOutLegion : MyNetRequester
{
    public const byte TYPE = 11;

    public RqtOutLegion()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.LegionMgr.ClearLegionManager();
        }
        return null;
    }
}

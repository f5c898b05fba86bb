/*
 * Fetches the legion's time-help list into LegionSelf and records when it was last fetched.
 */
using Core;

/// <summary>
/// 军团时间帮助列表<para />
/// request:空<para />
/// response:数量(ushort)+帮助信息...
/// </summary>
public class RqtGetLegionTimeHelpList : MyNetRequester
{
    public const byte TYPE = 24;

    public RqtGetLegionTimeHelpList()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            LegionSelf self = Player.Instance.LegionMgr.Self;
            self.DecodeTimeHelpList(data);
            // The time comes from server UTC, not the device clock, and is stored only after a
            // successful decode.
            self.SelfMemberInfo.SetLastUpdateTimeHelpListTime(ServerDateSync.Instance.ServerUTC);
        }
        return null;
    }
}

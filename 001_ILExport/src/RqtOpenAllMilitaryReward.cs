/*
 * Opens all military rewards at once, reusing RqtOpenMilitaryReward.ShowAwards to merge and show
 * the awards before clearing every reward from LegionSelf.
 */
using Core;

/// <summary>
/// 开启全部军事嘉奖<para />
/// request:空<para />
/// response:奖励数量(ushort)+AwardData...
/// </summary>
public class RqtOpenAllMilitaryReward : MyNetRequester
{
    public const byte TYPE = 35;

    public RqtOpenAllMilitaryReward()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            RqtOpenMilitaryReward.ShowAwards(data);
            // The rewards are cleared only after the awards are shown.
            Player.Instance.LegionMgr.Self.RemoveAllReward();
        }
        return null;
    }
}

/*
 * Helps every pending time queue at once; the reply gives one honor sum, credited to the total and
 * today's count, after which the whole local help list is cleared.
 */
using Core;

/// <summary>
/// 帮助全部时间队列<para />
/// request:空<para />
/// response:获得的荣誉(int)
/// </summary>
public class RqtDoTimeHelpAll : MyNetRequester
{
    public const byte TYPE = 26;

    public RqtDoTimeHelpAll()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            LegionSelf self = Player.Instance.LegionMgr.Self;
            // A single int covers all queues helped, not one value per queue.
            int honor = data.ReadInt32();
            self.SelfMemberInfo.UpdateHonor(honor);
            self.SelfMemberInfo.SetHonorOfTodayGeted(self.SelfMemberInfo.HonorOfTodayGeted + honor);
            self.RemoveAllTimeHelp();
        }
        return null;
    }
}

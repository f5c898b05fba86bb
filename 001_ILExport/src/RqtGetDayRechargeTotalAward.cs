/*
 * Follows the same flow as the single daily claim, but for a DayRechargeTotalTarget. Its Sid is
 * sent, and on a zero _code the DayRecharge activity under target.ActivitySid marks that Sid as
 * received.
 */
using Core;

public class RqtGetDayRechargeTotalAward : MyNetRequester
{
    public const byte TYPE = 30;
    DayRechargeTotalTarget target = null;
    public RqtGetDayRechargeTotalAward(DayRechargeTotalTarget target)
        : base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        this.target = target;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(target.Sid);
    }
    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.CommonActivityMgr.GetActivity<DayRecharge>(target.ActivitySid).Recive(target.Sid);
        }
        return null;
    }
}

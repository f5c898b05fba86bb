/*
 * Claims one daily-recharge target by sending its Sid. On a zero _code, the DayRecharge activity
 * found by the target's ActivitySid marks that Sid as received, reading nothing further from the
 * response.
 */
using Core;

public class RqtGetDayRechargeAward : MyNetRequester
{
    public const byte TYPE = 29;
    DayRechargeTarget target = null;
    public RqtGetDayRechargeAward(DayRechargeTarget target)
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

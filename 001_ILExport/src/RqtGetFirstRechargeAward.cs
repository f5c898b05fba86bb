/*
 * Claims a first-recharge target by its Sid. On a zero _code, the FirstRecharge activity under
 * target.ActivitySid marks that Sid as received, reading nothing further.
 */
using Core;

public class RqtGetFirstRechargeAward : MyNetRequester
{
    public const byte TYPE = 27;
    FirstRechargeTarget target = null;
    public RqtGetFirstRechargeAward(FirstRechargeTarget target)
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
            Player.Instance.CommonActivityMgr.GetActivity<FirstRecharge>(target.ActivitySid).Recive(target.Sid);
        }
        return null;
    }
}

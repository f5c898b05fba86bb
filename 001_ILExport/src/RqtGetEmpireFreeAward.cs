/*
 * Claims an EmpireTask integral target by sending its Sid. On a zero _code, the EmpireTask
 * activity under the target's ActivitySid records the claim through ReciveIntegral, with true as
 * the second argument.
 */
using Core;
public class RqtGetEmpireFreeAward : MyNetRequester
{
    public const byte TYPE = 16;
    EmpireTaskIntegralTarget target = null;
    public RqtGetEmpireFreeAward(EmpireTaskIntegralTarget target)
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
            Player.Instance.CommonActivityMgr.GetActivity<EmpireTask>(target.ActivitySid).ReciveIntegral(target.Sid, true);
        }
        return null;
    }
}

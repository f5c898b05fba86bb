/*
 * Requests the unlock reward for an empire task points target. It sends the target sid as a
 * UInt16; on a zero result code, the EmpireTask activity records that reward, passing false as the
 * second argument.
 */
using Core;

public class RqtGetEmpireUnlockAward : MyNetRequester
{
    public const byte TYPE = 17;

    private EmpireTaskIntegralTarget target = null;
    
    public RqtGetEmpireUnlockAward(EmpireTaskIntegralTarget target) :base(NetChannels.CommonActivity, NetConnectName.Default)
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
            Player.Instance.CommonActivityMgr.GetActivity<EmpireTask>(target.ActivitySid).ReciveIntegral(target.Sid, false);
        }
        return null;
    }
}

/*
 * Requests the reward for one empire task target. It sends the target's sid as a UInt16, and on a
 * zero result code the matching EmpireTask activity marks that task received.
 */
using Core;

public class RqtGetEmpireTaskAward : MyNetRequester
{
    public const byte TYPE = 18;
    
    private EmpireTaskTarget target = null;

    public RqtGetEmpireTaskAward(EmpireTaskTarget target) :base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        this.target = target;
        //普通通道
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
            Player.Instance.CommonActivityMgr.GetActivity<EmpireTask>(target.ActivitySid).ReciveTask(target.Sid);
        }
        return null;
    }

}

/*
 * Claims a limit-upgrade target by sending its Sid. On a zero _code, the LimitUpgrade activity
 * under target.ActivitySid marks that Sid as received, reading no further bytes.
 */
using Core;

public class RqtGetLimitUpgradeAward : MyNetRequester
{
    public const byte TYPE = 23;
    LimitUpgradeTarget target = null;
    public RqtGetLimitUpgradeAward(LimitUpgradeTarget target)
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
            Player.Instance.CommonActivityMgr.GetActivity<LimitUpgrade>(target.ActivitySid).Recive(target.Sid);
        }
        return null;
    }
}

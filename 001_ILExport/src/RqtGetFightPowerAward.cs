/*
 * Claims a fight-power target by sending its Sid. On a zero _code, the FightPowerUp activity under
 * target.ActivitySid marks that Sid as received, without reading more response bytes.
 */
using Core;

public class RqtGetFightPowerAward : MyNetRequester
{
    public const byte TYPE = 19;
    FightPowerUpTarget target;
    public RqtGetFightPowerAward(FightPowerUpTarget target)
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
            Player.Instance.CommonActivityMgr.GetActivity<FightPowerUp>(target.ActivitySid).Recive(target.Sid);
        }
        return null;
    }
}

/*
 * Claims a seven-days integral target by sending its Sid. On a zero _code, it calls the same
 * SevenDays.Recive used for ordinary seven-days targets, keyed by target.ActivitySid.
 */
using Core;
using UnityEngine;

public class RqtGetSevenDaysIntegralAward : MyNetRequester
{
    public const byte TYPE = 13;
    SevenDaysIntegralTarget target = null;
    public RqtGetSevenDaysIntegralAward(SevenDaysIntegralTarget target)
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
            Player.Instance.CommonActivityMgr.GetActivity<SevenDays>(target.ActivitySid).Recive(target.Sid);
        }
        return null;
    }
}

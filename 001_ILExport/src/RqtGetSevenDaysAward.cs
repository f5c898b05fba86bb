/*
 * Claims a seven-days target by sending its Sid. On a zero _code, the SevenDays activity under
 * target.ActivitySid marks that Sid as received, reading nothing further.
 */
using Core;
using UnityEngine;

public class RqtGetSevenDaysAward : MyNetRequester
{
    public const byte TYPE = 12;
    SevenDaysTarget target = null;
    public RqtGetSevenDaysAward(SevenDaysTarget target)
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

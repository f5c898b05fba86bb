/*
 * Claims the continuous-login reward for an activity sid. On a zero _code, the ContinuousLogin
 * activity under that sid records the claim from the remaining bytes.
 */
using Core;
using UnityEngine;

public class RqtGetContinuousLoginReward : MyNetRequester
{
    public const byte TYPE = 10;
    ushort sid = 0;
    public RqtGetContinuousLoginReward(ushort sid)
        : base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        this.sid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(sid);
    }
    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.CommonActivityMgr.GetActivity<ContinuousLogin>(sid).Recived(data);
        }
        return null;
    }
}

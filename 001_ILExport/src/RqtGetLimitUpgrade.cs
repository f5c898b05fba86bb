/*
 * Fetches limit-upgrade activity data by sid. On a zero _code, a boolean follows, and only when it
 * is true are the remaining bytes passed to AddActivity. A false flag means AddActivity is not
 * called at all.
 */
using Core;
using UnityEngine;

public class RqtGetLimitUpgrade : MyNetRequester
{
    public const byte TYPE = 24;
    public ushort activitySid = 0;
    public RqtGetLimitUpgrade(ushort sid)
        : base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        this.activitySid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(activitySid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            if (data.ReadBoolean())
            {
                Player.Instance.CommonActivityMgr.AddActivity(activitySid, data);
            }
        }
        return null;
    }
}

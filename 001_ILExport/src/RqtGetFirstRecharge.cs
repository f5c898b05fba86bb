/*
 * Fetches first-recharge activity data by sid. On a zero _code, it rebuilds the activity from the
 * rest of the response unconditionally, with no refresh flag read first.
 */
using Core;

public class RqtGetFirstRecharge : MyNetRequester
{
    public const byte TYPE = 31;
    ushort sid = 0;
    public RqtGetFirstRecharge(ushort activitySid)
        : base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        sid = activitySid;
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
            Player.Instance.CommonActivityMgr.AddActivity(sid, data);
        }
        return null;
    }
}

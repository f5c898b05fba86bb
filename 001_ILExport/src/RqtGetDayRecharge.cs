using Core;

public class RqtGetDayRecharge : MyNetRequester
{
    public const byte TYPE = 25;
    ushort activitySid = 0;
    public RqtGetDayRecharge(ushort sid)
        : base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        activitySid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(activitySid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code != 0)
        {
            return null;
        }
        // This flag is read after the base decode once _code shows success. When true, the
        // activity is rebuilt from the remaining bytes.
        if (data.ReadBoolean())
        {
            Player.Instance.CommonActivityMgr.AddActivity(activitySid, data);
        }
        return null;
    }
}

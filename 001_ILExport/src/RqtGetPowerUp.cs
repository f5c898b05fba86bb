/*
 * Requests one common activity's data on the CommonActivity channel, sending its sid as a UInt16.
 */
using Core;

public class RqtGetPowerUp : MyNetRequester
{
    /// <summary>
    /// 提升战力
    /// </summary>
    public const byte TYPE = 32;

    private ushort activitySid = 0;

    public RqtGetPowerUp(ushort sid) : base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        activitySid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(activitySid);
    }

    /// <summary>
    /// 获取通用的活动数据
    /// </summary>
    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // A reply boolean says whether activity data follows. Only when it is true does
            // AddActivity read the rest of the buffer under this sid.
            if (data.ReadBoolean())
            {
                Player.Instance.CommonActivityMgr.AddActivity(this.activitySid, data);
            }
        }
        return null;
    }
}

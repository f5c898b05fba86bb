/*
 * Asks for a branch stage's history ranking by activity sid. On a zero _code, the remaining bytes
 * go to that BranchStage's RefreshHistoryRank.
 */
using Core;
using System.Diagnostics;

public class RqtGetBranchHistoryRank : MyNetRequester
{
    public const byte TYPE = 21;
    /// <summary>
    /// 活动sid
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ushort _activitySid;
    /// <summary>
    /// The setter is private and only the constructor assigns it, so the sid stays fixed for the
    /// request's life. The backing field is hidden from the debugger, so only this property shows
    /// there.
    /// </summary>
    public ushort ActivitySid
    {
        get
        {
            return _activitySid;
        }
        private set { this._activitySid = value; }
    }
    public RqtGetBranchHistoryRank(ushort sid)
        : base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        this.ActivitySid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_activitySid);
    }


    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.CommonActivityMgr.GetActivity<BranchStage>(this.ActivitySid).RefreshHistoryRank(data);
        }
        return null;
    }
}

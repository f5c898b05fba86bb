/*
 * Request classes for the common-activity channel. Each constructor stores the ids to send, and
 * Encode usually writes them as a single ushort sid. When the reply code is zero, Decode passes
 * the rest of the reply to the matching activity held by Player.Instance.CommonActivityMgr. Most
 * activities are fetched with GetActivity<T>(0), while total recharge and continuous login look
 * the activity up by the sid given to the constructor. RqtRefreshOnlineTime and RqtZeroTime
 * override no Encode and read nothing back. Every Decode here returns null, so results reach the
 * game only through manager calls and, for total login, a dispatched command.
 */
using Core;


public class RqtGetTotalRecharge : MyNetRequester
{
    public const byte TYPE = 26;

    ushort activitySid;

    public RqtGetTotalRecharge(ushort sid)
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
        // A boolean leads the payload. The activity is added from the rest of the buffer only when
        // that boolean is true, so a false reply leaves the manager unchanged.
        if (data.ReadBoolean())
        {
            Player.Instance.CommonActivityMgr.AddActivity(activitySid, data);
        }
        return null;
    }
}


public class RqtGetTotalRechargeAward : MyNetRequester
{
    public const byte TYPE = 28;

    TotalRechargeTarget target;

    public RqtGetTotalRechargeAward(TotalRechargeTarget target)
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
            // The target carries two ids. Its Sid is sent to the server, and its ActivitySid is
            // used here to find the TotalRecharge activity that records that Sid as received.
            Player.Instance.CommonActivityMgr.GetActivity<TotalRecharge>(target.ActivitySid).Recive(target.Sid);
        }

        return null;
    }
}


public class RqtManageSaveCoin : MyNetRequester
{
    public const byte TYPE = 4;

    ushort sid;
    int gold;

    public RqtManageSaveCoin(ushort sid, int gold)
        : base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        this.sid = sid;
        this.gold = gold;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(sid);
        // The gold amount follows the sid as a 32-bit int. Decode passes the same stored sid and
        // gold values to SaveGold.
        data.WriteInt32(gold);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // ManageGold is fetched with key 0 rather than by sid. The sid, the gold amount and
            // the remaining reply bytes are all handed to SaveGold.
            Player.Instance.CommonActivityMgr.GetActivity<ManageGold>(0).SaveGold(sid, gold, data);
        }
        return null;
    }
}


public class RqtGetGrowup : MyNetRequester
{
    public ushort Sid{ get; private set; }
    public const byte TYPE = 2;

    public RqtGetGrowup(ushort sid) : base(NetChannels.CommonActivity, NetConnectName.Default)
    {
        Sid = sid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(Sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.CommonActivityMgr.GetActivity<NoobGrowUp>(0).Recived(Sid);
        }
        return null;
    }
}

public class RqtGetMonthCard : MyNetRequester
{
    public const byte TYPE = 7;

    public ushort sid;

    public RqtGetMonthCard(ushort sid)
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
            Player.Instance.CommonActivityMgr.GetActivity<MonthCard>(0).RecivedCard(sid, data);
        }
        return null;
    }
}



public class RqtRefreshContinuousLogin : MyNetRequester
{
    public const byte TYPE = 11;
    ushort activitySid;
    public RqtRefreshContinuousLogin(ushort sid)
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
        if (_code == 0)
        {
            // The activity is looked up by the same sid that was sent, and it parses its refreshed
            // state from the remaining reply.
            Player.Instance.CommonActivityMgr.GetActivity<ContinuousLogin>(activitySid).ReadByte(data);
        }
        return null;
    }
}


public class RqtRefreshOnlineTime : MyNetRequester
{
    public const byte TYPE = 15;

    public RqtRefreshOnlineTime() : base(NetChannels.CommonActivity, NetConnectName.Default){ }
   
    /// <summary>
    /// Decode does not call base.Decode, reads nothing from the reply and returns null.
    /// </summary>
    protected override INetResponse Decode(ByteArray data)
    {
        return null;
    }
}


public class RqtRefreshTotalLogin : MyNetRequester
{
    public const byte TYPE = 9;
    ushort sid;
    public RqtRefreshTotalLogin(ushort sid)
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
            // ReadByte parses the reply and returns an activity type. That type is dispatched
            // under "Common_Activity_Update" with an argument array ordered as the requested sid,
            // then the type.
            ActivityType _type = Player.Instance.CommonActivityMgr.GetActivity<TotalLogin>(0).ReadByte(data);
            CMDCenter.DispatchCmd("Common_Activity_Update", new object[] { this.sid, _type });
        }

        return null;
    }
}


public class RqtZeroTime : MyNetRequester
{
    public const byte TYPE = 14;

    public RqtZeroTime() : base(NetChannels.CommonActivity, NetConnectName.Default) { }

    protected override INetResponse Decode(ByteArray data)
    {
        return null;
    }
}

/*
 * Defines request classes for tower and troop messages, each built on a channel (City or Troops)
 * and the Default connection. Encode writes the stored fields in a fixed order. Decode calls
 * base.Decode first so that _code is filled, and on code 0 it applies the change to the local
 * Player managers and may mark a guide step complete. Every Decode returns null, so a result
 * reaches the rest of the game only through that change to local state.
 */
using System;
using System.Runtime.CompilerServices;
using Core;

public class RqtTowerCompleteNotify : MyNetRequester
{
    public const byte TYPE = 18;
    private TowerAttackMessage _msg;

    /// <summary>
    /// Keeps the message so that Decode can remove it by its Id once the server accepts it.
    /// </summary>
    public RqtTowerCompleteNotify(TowerAttackMessage msg) : base(NetChannels.City, NetConnectName.Default)
    {
        this._msg = msg;
    }

    protected override void Encode(ByteArray data)
    {
        // Only the Id is sent, and the same Id is the key used later to drop the entry locally.
        data.WriteInt32(_msg.Id);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        // This must run before the check below, because it is what sets _code.
        base.Decode(data);
        if (base._code == 0)
        {
            Player.Instance.TowerMgr.RemoveById(this._msg.Id);
        }
        return null;
    }
}

public class RqtTowerDetail : MyNetRequester
{
    public const byte TYPE = 19;

    public RqtTowerDetail() : base(NetChannels.City, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (base._code == 0)
        {
            // The same ByteArray is passed on, so TowerMgr reads the rest of the reply itself.
            Player.Instance.TowerMgr.ReceiveAtkAllMessage(data);
        }
        return null;
    }
}

public class RqtTroopsMaxPoweSetting : MyNetRequester
{
    public const byte Type = 2;

    private int troopsID;
    private ushort m_sid;
    private ushort c_sid;
    private ushort a_sid;

    public RqtTroopsMaxPoweSetting(int troopsID, ushort m_sid, ushort c_sid, ushort a_sid) : base(NetChannels.Troops, NetConnectName.Default)
    {
        this.troopsID = troopsID;
        this.m_sid = m_sid;
        this.c_sid = c_sid;
        this.a_sid = a_sid;
    }

    protected override void Encode(ByteArray data)
    {
        // The layout is an int32 troop ID followed by three uint16 IDs, 10 bytes in all, in this
        // order.
        data.WriteInt32(troopsID);
        data.WriteUInt16(m_sid);
        data.WriteUInt16(c_sid);
        data.WriteUInt16(a_sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (base._code == 0)
        {
            // troopsID is narrowed to a byte here, so for example 257 would look up troop 1.
            Player.Instance.BattalionMgr.GetNormalizeTroops((byte)this.troopsID).SetPresetSoldier(m_sid, c_sid, a_sid);
            // This guide step is completed only once, on the first successful reply.
            if (!GuideTriggerControl.Instance.IsCompleteGuide(GuideEnum.STEP_TROOPS_MAX_POWER))
            {
                GuideTriggerControl.Instance.CompleteGuide(GuideEnum.STEP_TROOPS_MAX_POWER, 0);
            }
        }
        return null;
    }
}


public class RqtTroopsSoldierSetting : MyNetRequester
{
    public const byte Type = 3;

    private int troopsID;
    private ushort soldierSid;

    public RqtTroopsSoldierSetting(int troopsID, ushort soldierSid) : base(NetChannels.Troops, NetConnectName.Default)
    {
        this.troopsID = troopsID;
        this.soldierSid = soldierSid;
    }

    protected override void Encode(ByteArray data)
    {
        // The layout is an int32 troop ID followed by a uint16 soldier ID, 6 bytes in all.
        data.WriteInt32(troopsID);
        data.WriteUInt16(soldierSid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (base._code == 0)
        {
            Player.Instance.BattalionMgr.GetNormalizeTroops((byte)this.troopsID).SetPresetSildier(soldierSid);
        }
        return null;
    }
}


public class RqtTroopsLeaderSetting : MyNetRequester
{
    public const byte Type = 1;

    private int troopsID;
    private ushort heroSid;
    private int index;	//0：主将，1到5：副将位置索引

    public RqtTroopsLeaderSetting(int troopsID, ushort heroSid, int index) : base(NetChannels.Troops, NetConnectName.Default)
    {
        this.troopsID = troopsID;
        this.heroSid = heroSid;
        this.index = index;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(troopsID);
        data.WriteUInt16(heroSid);
        // index goes out as a full int32, though it is narrowed to a byte when applied locally.
        data.WriteInt32(index);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (base._code == 0)
        {
            Player.Instance.BattalionMgr.GetNormalizeTroops((byte)this.troopsID).SetLeader((byte)index, heroSid);
            // The STEP_TROOPS_SETTING_HERO guide step is completed only once, on the first successful reply.
            if (!GuideTriggerControl.Instance.IsCompleteGuide(GuideEnum.STEP_TROOPS_SETTING_HERO))
            {
                GuideTriggerControl.Instance.CompleteGuide(GuideEnum.STEP_TROOPS_SETTING_HERO, 0);
            }
        }
        return null;
    }
}

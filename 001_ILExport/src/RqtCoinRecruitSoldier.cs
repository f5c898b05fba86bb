using Core;
using UnityEngine;

/// <summary>
/// Recruits soldiers at once for coin, which also covers the missing resources; the soldiers join
/// the battalion right away and no recruit stays queued.<para />
/// request: building id(u16), soldier sid(u16), count(i16)<para />
/// response: code, gold(i32)
/// </summary>
public class RqtCoinRecruitSoldier : MyNetRequester
{
    public const byte TYPE = 2;

    private RecruitInfo _info;

    public RqtCoinRecruitSoldier(RecruitInfo info) : base(NetChannels.Army, NetConnectName.Default)
    {
        _info = info;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_info.BuildingId);
        data.WriteUInt16(_info.SoldierSid);
        data.WriteInt16((short)_info.Count);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player p = Player.Instance;
            p.SetGold(data.ReadInt32());
            // What the player holds of the cost is spent too; the coin paid only for the rest.
            p.SetSource(Mathf.Max(0, p[1] - _info[1]), Mathf.Max(0, p[2] - _info[2]), Mathf.Max(0, p[3] - _info[3]));
            p.BattalionMgr.UpdateSoldier(_info.SoldierSid, _info.Count);
            CMDCenter.DispatchCmd("Recruit_Complete", _info);
        }
        return null;
    }
}

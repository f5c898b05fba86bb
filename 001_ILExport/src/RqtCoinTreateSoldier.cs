using System.Collections.Generic;
using Core;

/// <summary>
/// Heals wounded soldiers at once for coin; they leave the hospital and return to the battalion.<para />
/// request: soldier kinds(u8), then per kind sid(u16), count(i32)<para />
/// response: code, gold(i32)
/// </summary>
public class RqtCoinTreateSoldier : MyNetRequester
{
    public const byte TYPE = 5;

    private List<Soldier> _soldiers;

    public RqtCoinTreateSoldier(List<Soldier> soldiers) : base(NetChannels.City, NetConnectName.Default)
    {
        _soldiers = soldiers;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8((byte)_soldiers.Count);
        foreach (Soldier s in _soldiers)
        {
            data.WriteUInt16(s.Sid);
            data.WriteInt32(s.Count);
        }
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            foreach (Soldier s in _soldiers)
            {
                Player.Instance.HospitalMgr.RemoveTreatSoldier(s.Sid, s.Count);
                Player.Instance.BattalionMgr.UpdateSoldier(s.Sid, s.Count);
            }
            CMDCenter.DispatchCmd("Treat_ImmediateComplete");
        }
        return null;
    }
}

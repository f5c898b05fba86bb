using System.Collections.Generic;
using Core;

/// <summary>
/// Starts the free treatment of wounded soldiers; they leave the waiting list and come back when
/// it runs out (RqtFreeMedicalCompleteNotify).<para />
/// request: soldier kinds(u8), then per kind sid(u16), count(i32)<para />
/// response: code, treatment id(i32), completion time(i32)
/// </summary>
public class RqtFreeMedicalTroops : MyNetRequester
{
    public const byte TYPE = 23;

    private List<Soldier> _soldiers;

    public RqtFreeMedicalTroops(List<Soldier> soldiers) : base(NetChannels.City, NetConnectName.Default)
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
            TreatmentInfo info = new TreatmentInfo().ReadByteByCreate(data);
            info.SetSoldiersList(_soldiers);
            foreach (Soldier s in info.SoldiersList)
            {
                Player.Instance.HospitalMgr.RemoveTreatSoldier(s.Sid, s.Count);
            }
            Player.Instance.HospitalMgr.AddFreeInfo(info);
        }
        return null;
    }
}

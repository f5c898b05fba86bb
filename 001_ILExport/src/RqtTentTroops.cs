using System.Collections.Generic;
using Core;

/// <summary>
/// Takes soldiers out of a tent for coin; they return to the battalion.<para />
/// request: tent id(i32), soldier kinds(u8), then per kind sid(u16), count(i32)<para />
/// response: code, gold(i32)
/// </summary>
public class RqtTentTroops : MyNetRequester
{
    public const byte TYPE = 20;

    private int _tentId;
    private Dictionary<ushort, Soldier> _soldiers;

    public RqtTentTroops(int tentId, Dictionary<ushort, Soldier> soldiers) : base(NetChannels.City, NetConnectName.Default)
    {
        _tentId = tentId;
        _soldiers = soldiers;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_tentId);
        data.WriteUInt8((byte)_soldiers.Count);
        foreach (Soldier s in _soldiers.Values)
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
            Player.Instance.TentMgr.RemoveSoldierByData(_tentId, _soldiers);
        }
        return null;
    }
}

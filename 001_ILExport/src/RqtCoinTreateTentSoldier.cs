using System.Collections.Generic;
using Core;

/// <summary>
/// Takes the soldiers of all the given tents out at once for coin; they return to the battalion.<para />
/// request: tents(u8), then per tent its id(i32)<para />
/// response: code, gold(i32)
/// </summary>
public class RqtCoinTreateTentSoldier : MyNetRequester
{
    public const byte TYPE = 21;

    private List<TentInfo> _tents;

    public RqtCoinTreateTentSoldier(List<TentInfo> tents) : base(NetChannels.City, NetConnectName.Default)
    {
        _tents = tents;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8((byte)_tents.Count);
        foreach (TentInfo tent in _tents)
        {
            data.WriteInt32(tent.Id);
        }
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            foreach (TentInfo tent in _tents)
            {
                Player.Instance.TentMgr.Remove(tent.Id);
            }
        }
        return null;
    }
}

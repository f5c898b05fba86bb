using Core;

/// <summary>
/// Speeds up the running treatment with coin; when it has run out, HospitalManager completes it on
/// the next server time tick.<para />
/// request: treatment id(i32)<para />
/// response: code, gold(i32), completion time(i32)
/// </summary>
public class RqtCoinAccelerationTreatSoldier : MyNetRequester
{
    public const byte TYPE = 6;

    private TreatmentInfo _info;

    public RqtCoinAccelerationTreatSoldier(TreatmentInfo info) : base(NetChannels.City, NetConnectName.Default)
    {
        _info = info;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_info.Id);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            _info.CompleteTime = data.ReadInt32();
            Player.Instance.HospitalMgr.PropSpeed(_info);
        }
        return null;
    }
}

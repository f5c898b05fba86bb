using Core;

/// <summary>
/// Tells the server that a paid treatment has run out; its soldiers return to the battalion once
/// the server accepts (HospitalManager has already taken the treatment off its list).<para />
/// request: treatment id(i32)<para />
/// response: code
/// </summary>
public class RqtMedicalCompleteNotify : MyNetRequester
{
    public const byte TYPE = 4;

    private TreatmentInfo _info;

    public RqtMedicalCompleteNotify(TreatmentInfo info) : base(NetChannels.City, NetConnectName.Default)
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
            Player.Instance.HospitalMgr.UpdateBattalion(_info);
        }
        return null;
    }
}

using Core;

/// <summary>
/// Dates a lady, once a day (daily state 10); the award is granted here and shown by the window
/// after the curtain.<para />
/// request: lady sid(u16)<para />
/// response: code, award (AwardData.BytesRead)
/// </summary>
public class RqtDateLady : MyNetRequester
{
    public const byte TYPE = 3;

    private ushort _ladySid;
    private AwardData _award;

    public AwardData Award
    {
        get { return _award; }
    }

    public RqtDateLady(ushort ladySid) : base(NetChannels.Lady, NetConnectName.Default)
    {
        _ladySid = ladySid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_ladySid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.DailyState.SetState(DailyStateEnum.LADY_DATE_NUM, 1);
            _award = new AwardData().BytesRead(data);
            _award.UnpackAward();
        }
        return null;
    }
}

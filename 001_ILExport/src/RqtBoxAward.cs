using Core;

/// <summary>
/// Opens a daily-activity chest.<para />
/// request: box award sid(ushort)<para />
/// response: code
/// </summary>
public class RqtBoxAward : MyNetRequester
{
    public const byte TYPE = 1;

    private ushort boxAwardSid;

    public RqtBoxAward(ushort boxAwardSid) : base(NetChannels.DailyActive, NetConnectName.Default)
    {
        this.boxAwardSid = boxAwardSid;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(boxAwardSid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // Marks the chest opened, adds and shows its award.
            Player.Instance.DailyManager.AddOpenBox(boxAwardSid);
        }
        return null;
    }
}

using Core;

/// <summary>
/// Reports one tutorial step to the server's statistics.<para />
/// request: step(ushort)<para />
/// response: code; on success the step is recorded, so it is reported once
/// </summary>
public class NetGuideCensus : MyNetRequester
{
    public const byte TYPE = 14;

    private ushort step;

    public NetGuideCensus(ushort step) : base(NetChannels.PlayerInfo, NetConnectName.Default)
    {
        this.step = step;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(step);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.GuideCensusManager.SaveStep(step);
        }
        return null;
    }
}

using Core;

/// <summary>
/// 运输时间: how long a transport from the player's base to a legion member's base takes.<para />
/// request: member player id(int)<para />
/// response: code, seconds(int)
/// </summary>
public class RqtGetTransportTime : MyNetRequester
{
    public const byte TYPE = 13;

    private int playerId;

    private int aidTime;

    public int AidTime { get { return aidTime; } }

    public RqtGetTransportTime(int playerId) : base(NetChannels.Maps, NetConnectName.Default)
    {
        this.playerId = playerId;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(playerId);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            aidTime = data.ReadInt32();
        }
        return null;
    }
}

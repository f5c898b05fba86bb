using Core;

/// <summary>
/// 驱逐大营: moves another player's base out of the legion hall's area.<para />
/// request: target player id(int)<para />
/// response: code (the map push then moves the base)
/// </summary>
public class RqtLegionHallMoveOther : MyNetRequester
{
    /// <summary>
    /// Request type id for this message on the guild channel.
    /// </summary>
    public const byte TYPE = 39;

    private int playerId;

    public RqtLegionHallMoveOther(int playerId) : base(NetChannels.Legion, NetConnectName.Default)
    {
        this.playerId = playerId;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(playerId);
    }
}

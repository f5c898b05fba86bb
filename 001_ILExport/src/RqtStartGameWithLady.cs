using Core;

/// <summary>
/// Starts a cup game with a lady in her current mode, paying its roses; the server places the
/// cups.<para />
/// request: lady sid(u16), game mode(u8)<para />
/// response: code, winning cup(u8), fallen cup(u8)
/// </summary>
public class RqtStartGameWithLady : MyNetRequester
{
    public const byte TYPE = 6;

    private Lady _lady;

    public RqtStartGameWithLady(Lady lady) : base(NetChannels.Lady, NetConnectName.Default)
    {
        _lady = lady;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_lady.Sid);
        data.WriteUInt8(_lady.CurrentGameType);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.UpdateRose(-_lady.GetRoseCost());
            // A non-zero GameType marks the round as running until the cup is picked.
            _lady.GameType = _lady.CurrentGameType;
            _lady.StartGameBytesRead(data);
        }
        return null;
    }
}

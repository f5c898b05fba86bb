using Core;

/// <summary>
/// Picks a cup in the running game with a lady; a right pick counts as a win, and the game changes
/// her intimacy.<para />
/// request: lady sid(u16), cup index(u8)<para />
/// response: code, right(bool), wins(u8), intimacy added(i32), intimacy(i32)
/// </summary>
public class RqtPlayerGameWithLady : MyNetRequester
{
    public const byte TYPE = 7;

    private Lady _lady;
    private byte _cupIndex;
    private bool _isRight;

    public byte CupIndex
    {
        get { return _cupIndex; }
    }

    public bool IsRight
    {
        get { return _isRight; }
    }

    public RqtPlayerGameWithLady(Lady lady, byte cupIndex) : base(NetChannels.Lady, NetConnectName.Default)
    {
        _lady = lady;
        _cupIndex = cupIndex;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_lady.Sid);
        data.WriteUInt8(_cupIndex);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            _isRight = data.ReadBoolean();
            _lady.WinsCount = data.ReadUInt8();
            // The round is over either way.
            _lady.GameType = 0;
            _lady.AddIntimacyBytesRead(data);
        }
        return null;
    }
}

using Core;

/// <summary>
/// Turns one bit of the player's settings (1 music, 2 sound effects, then the push kinds) on or off.<para />
/// request: setting bits(i32), on(bool)<para />
/// response: code
/// </summary>
public class RqtChangePlayerSet : MyNetRequester
{
    public const byte TYPE = 20;

    private int setType;
    private bool open;

    public RqtChangePlayerSet(int setType, bool open) : base(NetChannels.PlayerInfo, NetConnectName.Default)
    {
        this.setType = setType;
        this.open = open;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(setType);
        data.WriteBoolean(open);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            int setData = Player.Instance.SetMgr.GetSetData();
            Player.Instance.SetMgr.ChangeSetData(open ? setData | setType : setData & ~setType);
        }
        return null;
    }
}

using Core;

/// <summary>
/// Uses props from the bag; their effect is applied here once the server accepts.<para />
/// request: prop sid(u16), count(i32)<para />
/// response: code, then for a buff prop the buff (sid u16, completion time i32), for a random case
/// the award it gave
/// </summary>
public class RqtUseProp : MyNetRequester
{
    public const byte TYPE = 4;

    private Prop _prop;
    private int _count;

    public RqtUseProp(Prop prop, int count = 1) : base(NetChannels.PlayerInfo, NetConnectName.Default)
    {
        _prop = prop;
        _count = count;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_prop.Sid);
        data.WriteInt32(_count);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // UsedProp takes the props out of the bag and runs the effects the client applies
            // itself.
            Player.Instance.PropMgr.UsedProp(_prop.Sid, _count);
            ReadServerEffect(_prop, data);
        }
        return null;
    }

    /// <summary>
    /// The effects only the server decides: the buff a buff prop starts and the award of a random
    /// case.
    /// </summary>
    public static void ReadServerEffect(Prop prop, ByteArray data)
    {
        if (prop is PropBuffer)
        {
            Player.Instance.BaseGainMgr.ReadOne(data);
        }
        else if (prop is PropRandomCase)
        {
            AwardData award = new AwardData().BytesRead(data);
            award.UnpackAward();
            ShowAward.Show(award);
        }
    }
}

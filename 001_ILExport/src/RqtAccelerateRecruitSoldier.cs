using Core;

/// <summary>
/// Speeds up a running recruit with one speed-up prop, bought with coin when useCoin is set.<para />
/// request: recruit id(i32), prop sid(u16), use coin(bool)<para />
/// response: code, gold(i32) only when useCoin, completion time(i32)
/// </summary>
public class RqtAccelerateRecruitSoldier : MyNetRequester
{
    public const byte TYPE = 5;

    private RecruitInfo _info;
    private Prop _prop;
    private bool _useCoin;

    public RqtAccelerateRecruitSoldier(RecruitInfo info, Prop prop, bool useCoin) : base(NetChannels.Army, NetConnectName.Default)
    {
        _info = info;
        _prop = prop;
        _useCoin = useCoin;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_info.Id);
        data.WriteUInt16(_prop.Sid);
        data.WriteBoolean(_useCoin);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            if (_useCoin)
            {
                Player.Instance.SetGold(data.ReadInt32());
            }
            else
            {
                Player.Instance.PropMgr.UpdateProp(_prop.Sid, -1);
            }
            _info.CompleteTime = data.ReadInt32();
        }
        return null;
    }
}

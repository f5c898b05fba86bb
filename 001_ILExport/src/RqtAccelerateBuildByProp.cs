using Core;

/// <summary>
/// Speeds up a running build with one speed-up prop, bought with coin when useCoin is set.<para />
/// request: building id(u16), prop sid(u16), use coin(bool)<para />
/// response: code, gold(i32) only when useCoin, completion time(i32), finished(bool)
/// </summary>
public class RqtAccelerateBuildByProp : MyNetRequester
{
    public const byte TYPE = 12;

    private BuildingBuildInfo _info;
    private Prop _prop;
    private bool _useCoin;

    public RqtAccelerateBuildByProp(BuildingBuildInfo info, Prop prop, bool useCoin) : base(NetChannels.Building, NetConnectName.Default)
    {
        _info = info;
        _prop = prop;
        _useCoin = useCoin;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_info.BuildingId);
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
            Player.Instance.City.buildInfoMgr.AccelerateBuild(data, _info.BuildingId);
        }
        return null;
    }
}

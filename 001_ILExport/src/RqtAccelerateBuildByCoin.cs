using Core;

/// <summary>
/// Finishes a running build at once with coin; within the free build time it costs nothing.<para />
/// request: building id(u16)<para />
/// response: code, gold(i32)
/// </summary>
public class RqtAccelerateBuildByCoin : MyNetRequester
{
    public const byte TYPE = 5;

    private BuildingBuildInfo _info;

    public RqtAccelerateBuildByCoin(BuildingBuildInfo info) : base(NetChannels.Building, NetConnectName.Default)
    {
        _info = info;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_info.BuildingId);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            // The entry may already have run out on the clock while the request was on its way.
            if (Player.Instance.City.buildInfoMgr.GetByBuildingId(_info.BuildingId) != null)
            {
                Player.Instance.City.buildInfoMgr.CompleteImmediate(_info.BuildingId);
            }
        }
        return null;
    }
}

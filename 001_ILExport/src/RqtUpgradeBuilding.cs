using Core;

/// <summary>
/// Starts upgrading a building to its next level in a queue slot; the cost is taken and the build
/// queued once the server accepts.<para />
/// request: building id(u16), buy missing resources with coin(bool), queue id(i8)<para />
/// response: code, gold(i32), build id(i32), completion time(i32)
/// </summary>
public class RqtUpgradeBuilding : MyNetRequester
{
    public const byte TYPE = 2;

    private Building _building;
    private bool _useCoin;
    private sbyte _queueId;

    public RqtUpgradeBuilding(Building building, bool useCoin, sbyte queueId) : base(NetChannels.Building, NetConnectName.Default)
    {
        _building = building;
        _useCoin = useCoin;
        _queueId = queueId;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_building.Id);
        data.WriteBoolean(_useCoin);
        data.WriteInt8(_queueId);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            // The condition is read at the current level, before the upgrade raises it.
            _building.GetCondittion().ExcuCondition();
            BuildingBuildInfo info = new BuildingBuildInfo().BytesRead(data, _building.Id);
            info.QueueID = (byte)_queueId;
            Player.Instance.City.buildInfoMgr.Add(info);
        }
        return null;
    }
}

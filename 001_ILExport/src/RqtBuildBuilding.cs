using Core;

/// <summary>
/// Builds a building that is not built yet (level 0) in a queue slot; a new resource building goes
/// into the plot given. The cost is taken and the build queued once the server accepts.<para />
/// request: building sid(u16), plot(u8), buy missing resources with coin(bool), queue id(i8)<para />
/// response: code, gold(i32), new building id(u16) for a resource building only, build id(i32),
/// completion time(i32)
/// </summary>
public class RqtBuildBuilding : MyNetRequester
{
    public const byte TYPE = 1;

    private Building _building;
    private int _locNumber;
    private bool _useCoin;
    private sbyte _queueId;

    public RqtBuildBuilding(Building building, int locNumber, bool useCoin, sbyte queueId) : base(NetChannels.Building, NetConnectName.Default)
    {
        _building = building;
        _locNumber = locNumber;
        _useCoin = useCoin;
        _queueId = queueId;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_building.Sid);
        data.WriteUInt8((byte)_locNumber);
        data.WriteBoolean(_useCoin);
        data.WriteInt8(_queueId);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player player = Player.Instance;
            player.SetGold(data.ReadInt32());
            // The condition is read at level 0, before the build raises it.
            _building.GetCondittion().ExcuCondition();
            if (player.City.IsSourceBuilding(_building.Sid))
            {
                // A resource building is new to the city: it must be in it before the queue entry
                // reads its build time.
                _building.SetBuildingInfo(data.ReadUInt16(), _locNumber);
                ((SourceBuilding)_building).Reset();
                player.City.AddSourceBuilding((SourceBuilding)_building);
            }
            BuildingBuildInfo info = new BuildingBuildInfo().BytesRead(data, _building.Id);
            info.QueueID = (byte)_queueId;
            player.City.buildInfoMgr.Add(info);
        }
        return null;
    }
}

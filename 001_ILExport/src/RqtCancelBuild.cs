using Core;

/// <summary>
/// Cancels a running build; the queue entry goes without levelling the building (a new resource
/// building leaves its plot) and the server gives part of the cost back.<para />
/// request: building id(u16)<para />
/// response: code, wood(i32), iron(i32), silver(i32) held after the refund
/// </summary>
public class RqtCancelBuild : MyNetRequester
{
    public const byte TYPE = 4;

    private Building _building;

    public RqtCancelBuild(Building building) : base(NetChannels.Building, NetConnectName.Default)
    {
        _building = building;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_building.Id);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            BuildInfosMgr buildInfoMgr = Player.Instance.City.buildInfoMgr;
            BuildingBuildInfo info = buildInfoMgr.GetByBuildingId(_building.Id);
            if (info != null)
            {
                buildInfoMgr.Remove(info);
            }
            // A new resource building goes with its build: its plot is empty again.
            if (_building.Level == 0 && Player.Instance.City.IsSourceBuilding(_building.Sid))
            {
                Player.Instance.City.RemoveSourceBuilding((SourceBuilding)_building);
            }
            CMDCenter.DispatchCmd("Building_BuildCancel", info);
            // Set last: Player_SourceChanged redraws the panels, which then see the queue without
            // the entry.
            Player.Instance.SetSource(data.ReadInt32(), data.ReadInt32(), data.ReadInt32());
        }
        return null;
    }
}

using Core;

/// <summary>
/// Collects what every resource building of one type holds.<para />
/// request: building sid(u16)<para />
/// response: code, wood(i32), iron(i32), silver(i32) collected
/// </summary>
public class RqtCollectSource : MyNetRequester
{
    public const byte TYPE = 6;

    private SourceBuildingType _type;

    public RqtCollectSource(SourceBuildingType type) : base(NetChannels.Building, NetConnectName.Default)
    {
        _type = type;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16((ushort)_type);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            int wood = data.ReadInt32();
            int iron = data.ReadInt32();
            int silver = data.ReadInt32();
            // Every building of the type is emptied and starts producing again from now.
            foreach (SourceBuilding building in Player.Instance.City.GetSourceBuildings(_type))
            {
                building.Reset();
            }
            Player.Instance.UpdateSource(0, wood, iron, silver);
            // Listeners take 1, 2, 3 for wood, iron and silver (0 would be every type).
            byte code = (byte)(_type - SourceBuildingType.FaMuChang + 1);
            CMDCenter.DispatchCmd("Building_SourceCollected", code, wood, iron, silver);
        }
        return null;
    }
}

using Core;

/// <summary>
/// Asks for the map objects and march lines of the tiles around a point (MapWorldScene).<para />
/// request: start x(int), start y(int), direction(byte: 0 all nine tiles, 1 top, 2 right, 3 bottom, 4 left)<para />
/// response: code, map objects (as MapDataManager.UpdateMapData), march lines (as MapRouteManager.UpdateArray)
/// </summary>
public class NetGetMapData : MyNetRequester
{
    public const byte TYPE = 1;

    private int x;
    private int y;
    private byte direction;

    public NetGetMapData(int x, int y, byte direction) : base(NetChannels.Maps, NetConnectName.Default)
    {
        this.x = x;
        this.y = y;
        this.direction = direction;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(x);
        data.WriteInt32(y);
        data.WriteUInt8(direction);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            MapDataManager.Instance.UpdateMapData(data);
            MapRouteManager.Instance.UpdateArray(data);
        }
        return null;
    }
}

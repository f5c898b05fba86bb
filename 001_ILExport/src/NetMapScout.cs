using Core;

/// <summary>
/// 侦查: sends a scout to a map cell for a silver cost.<para />
/// request: x(int), y(int), target id(int), silver(int)<para />
/// response: code, the new scout route (as PlayerRouteGroup.AddRoute)
/// </summary>
public class NetMapScout : MyNetRequester
{
    public const byte TYPE = 8;

    private int x;
    private int y;
    private int targetId;
    private int silver;

    public NetMapScout(int x, int y, int targetId, int silver) : base(NetChannels.Maps, NetConnectName.Default)
    {
        this.x = x;
        this.y = y;
        this.targetId = targetId;
        this.silver = silver;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(x);
        data.WriteInt32(y);
        data.WriteInt32(targetId);
        data.WriteInt32(silver);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The silver is taken locally from the amount given to the constructor.
            Player.Instance.UpdateSource(0, 0, 0, -silver);
            Player.Instance.RouteGroup.AddRoute(data, RouteDataBase.RouteTypeEnum.SCOUT);
        }
        return null;
    }
}

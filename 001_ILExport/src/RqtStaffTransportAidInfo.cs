using Core;

/// <summary>
/// 援助运输: sends resources to a legion member's base.<para />
/// request: member player id(int), wood(int), iron(int), silver(int)<para />
/// response: code, then on success the new transport route (as PlayerRouteGroup.AddRoute)
/// </summary>
public class RqtStaffTransportAidInfo : MyNetRequester
{
    public const byte TYPE = 17;

    private LegionMember member;
    /// <summary>
    /// Amounts in Player's resource order 1..3: wood, iron, silver.
    /// </summary>
    private int[] resCount;

    public RqtStaffTransportAidInfo(LegionMember member, int[] resCount) : base(NetChannels.Maps, NetConnectName.Default)
    {
        this.member = member;
        this.resCount = resCount;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(member.PlayerID);
        for (int i = 0; i < resCount.Length; i++)
        {
            data.WriteInt32(resCount[i]);
        }
    }

    /// <summary>
    /// The response is a MyErrResponse with the code on success and failure (TransportAidWindow
    /// reads its ErrCode).
    /// </summary>
    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.UpdateSource(0, -resCount[0], -resCount[1], -resCount[2]);
            Player.Instance.RouteGroup.AddRoute(data, RouteDataBase.RouteTypeEnum.TRANSPORT);
        }
        return new MyErrResponse(this, _code);
    }
}

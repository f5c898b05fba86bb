/// <summary>
/// 玩家路线数据
/// </summary>
public class PlayerRouteScoutData : PlayerRouteDataBase
{
    /// <summary>
    /// Fixes the type to SCOUT, so GetMarchByIdAndType matches it as scout.
    /// </summary>
    public PlayerRouteScoutData()
    {
        routeType = RouteTypeEnum.SCOUT;
    }
}

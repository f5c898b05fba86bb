/// <summary>
/// Route that only sets its route type to SCOUT when constructed.
/// </summary>
public class MapRouteScoutData : MapRouteDataBase
{
    public MapRouteScoutData()
    {
        routeType = RouteTypeEnum.SCOUT;
    }
}

/// <summary>
/// Ids for DailyState.GetState; the values must match the stored state ids.
/// </summary>
public class DailyStateType
{
    /// <summary>
    /// Times Wanted (调兵遣将) was used today; the wanted windows read it as the cost index.
    /// </summary>
    public const int WantedCount = 9;

    /// <summary>
    /// Times today each special map point (sids 12, 13, 14) was attacked; MapSpecialManager caps them.
    /// </summary>
    public const int Hold_Spec_Attack_1 = 11;
    public const int Hold_Spec_Attack_2 = 12;
    public const int Hold_Spec_Attack_3 = 13;

    /// <summary>
    /// Transports (援助运输) sent today; PlayerRouteTransportManager counts them against the daily cap.
    /// </summary>
    public const int TransportalCount = 14;
}

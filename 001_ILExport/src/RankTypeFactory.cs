/// <summary>
/// RankType names this class as its factory in BaseConfig.
/// </summary>
public class RankTypeFactory : Core.ConfigFactory<RankTypeFactory>
{
}

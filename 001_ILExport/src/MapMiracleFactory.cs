using Core;

/// <summary>
///  - 奇迹-Factory
/// </summary>
public class MapMiracleFactory : ConfigFactory<MapMiracleFactory>
{

}

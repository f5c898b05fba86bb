using Core;
using LitJson;

/// <summary>
/// Config factory paired with RankAward through the BaseConfig base type.
/// </summary>
public class RankAwardFactory : ConfigFactory<RankAwardFactory> { }

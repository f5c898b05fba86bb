/// <summary>
/// Empty subclass of Core.ConfigFactory typed on itself; it adds no members.
/// </summary>
public class BaseGainFactory : Core.ConfigFactory<BaseGainFactory>
{
}

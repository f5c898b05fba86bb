/// <summary>
/// Adds no members; only closes Core.ConfigFactory over its own type.
/// </summary>
public class WindowDefineFactory : Core.ConfigFactory<WindowDefineFactory>
{
}

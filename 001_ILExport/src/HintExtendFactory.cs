/// <summary>
/// Factory for HintExtend rows. It declares nothing of its own.
/// </summary>
public class HintExtendFactory : Core.ConfigFactory<HintExtendFactory>
{
}

/// <summary>
/// Declares a config type and its factory with nothing added to the Core base classes.
/// </summary>
public class HintConfigFactory : Core.ConfigFactory<HintConfigFactory>
{
}

public class HintConfig : Core.BaseConfig<HintConfig, HintConfigFactory>
{
}

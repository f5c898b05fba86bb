using Core;

/// <summary>
/// 国家工厂
/// </summary>
public class CountryFactory : ConfigFactory<CountryFactory>
{
}

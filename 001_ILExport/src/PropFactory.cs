using Core;

/// <summary>
/// 玩法道具工厂
/// </summary>
public class PropFactory : ConfigFactory<PropFactory>
{
}

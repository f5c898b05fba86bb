using Core;

/// <summary>
/// 玩家状态的Buff工厂
/// buff描述("##num1" - 持续时间，"##num2" - 数值)
/// </summary>
public class StatusPropertyFactory : ConfigFactory<StatusPropertyFactory>
{
}

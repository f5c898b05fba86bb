using Core;
using LitJson;

/// <summary>
/// 引导配置表构造工厂类
/// </summary>
public class GuideFactory : ConfigFactory<GuideFactory>
{
}

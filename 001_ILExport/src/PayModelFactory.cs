using Core;

/// <summary>
/// 充值项表
/// </summary>
public class PayModelFactory : ConfigFactory<PayModelFactory>
{

}

using Core;

/// <summary>
/// 邮件unit配置
/// </summary>
public class MailUnitFactory : ConfigFactory<MailUnitFactory>
{
}

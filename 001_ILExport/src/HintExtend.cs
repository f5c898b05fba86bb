/// <summary>
/// 指引扩展表：一个指引sid 对应一个指引项ID 和它的参数（页签，-1 为无页签）
/// </summary>
public class HintExtend : Core.BaseConfig<HintExtend, HintExtendFactory>
{
    /// <summary>
    /// 指引项ID（"Hint_Start" 的第一个参数）
    /// </summary>
    public readonly int hintSid;
    /// <summary>
    /// 指引参数
    /// </summary>
    public readonly int hintArg;
}

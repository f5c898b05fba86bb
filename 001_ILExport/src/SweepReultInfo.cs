/// <summary>
/// 一次扫荡的结果：关卡、第几次、奖励
/// </summary>
public class SweepReultInfo
{
    /// <summary>
    /// 关卡sid
    /// </summary>
    public ushort BattleSiad;
    /// <summary>
    /// 第几次扫荡，从1开始
    /// </summary>
    public int Index;
    /// <summary>
    /// 本次奖励
    /// </summary>
    public AwardData Award;
}

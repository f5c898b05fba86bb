/// <summary>
/// Holds a points goal for an activity item. SetState leaves a received item unchanged; otherwise
/// it is claimable once the points reach the goal, e.g. 100 of 100.
/// </summary>
public class SevenDaysIntegralTarget : ActivityTarget
{
    private readonly int target = 0;
    /// <summary>
    /// 目标数量
    /// </summary>
    public int TargetValue
    { get { return target; } }

    /// <summary>
    /// 设置状态
    /// </summary>
    public void SetState(int integral)
    {
        if (this.State == ActivityItemState.Recived)
        {
        }
        else
            this.State = integral < target ? ActivityItemState.NoRecived : ActivityItemState.CanRecived;
    }
}

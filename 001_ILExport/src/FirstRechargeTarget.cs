/*
 * Activity target that holds only a threshold value from config.
 */
using Core;

public class FirstRechargeTarget : ActivityTarget
{
    protected readonly int target;

    public int TargetValue => target;
}

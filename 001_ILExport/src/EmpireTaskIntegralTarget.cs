/*
 * Points target that may also require a purchase. NeedBuy is true for any nonzero task type, and
 * SetState combines the points and the purchase flag into State.
 */
using Core;

public class EmpireTaskIntegralTarget : ActivityTarget
{
	private readonly int target;

	private readonly byte taskType;

	private static object __fix_get_TargetValue__;

	private static object __fix_get_NeedBuy__;

	private static object __fix_SetState__;

	private static object __c_fix_ctor__;

	public int TargetValue
	{
		get
		{
			if (__fix_get_TargetValue__ != null)
			{
				return HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_TargetValue__, this);
			}
			return target;
		}
	}
	public bool NeedBuy
	{
		get
		{
			if (__fix_get_NeedBuy__ != null)
			{
				return (bool)HotIL.Generated.FixerEx.__FixFunction_14__((HotIL.Fixer)__fix_get_NeedBuy__, this);
			}
			return taskType != 0;
		}
	}
	/// <summary>
	/// 更新状态
	/// </summary>
	/// <returns><c>true</c>，如果状态发生改变.</returns>
	/// <param name="integral">Integral.</param>
	public bool SetState(int integral, bool buy)
	{
		if (__fix_SetState__ != null)
		{
			return (bool)HotIL.Generated.FixerEx.__FixFunction_76__((HotIL.Fixer)__fix_SetState__, this, integral, buy);
		}
		// A claimed target stays Recived and returns false.
		if (State == ActivityItemState.Recived)
		{
			return false;
		}
		// Example with TargetValue 300 and NeedBuy true: 350 points without buy gives NoRecived,
		// and with buy gives CanRecived. When NeedBuy is false, buy is ignored.
		ActivityItemState activityItemState = (integral >= TargetValue && (!NeedBuy || buy)) ? ActivityItemState.CanRecived : ActivityItemState.NoRecived;
		// Returns true only when State changes.
		if (State == activityItemState)
		{
			return false;
		}
		State = activityItemState;
		return true;
	}

	public EmpireTaskIntegralTarget()
	{
		target = 0;
		taskType = 0;
		if (__c_fix_ctor__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
			return;
		}
	}
}

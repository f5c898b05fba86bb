/*
 * Cumulative recharge target. SetState stores the count and the Over and Stop flags, then sets
 * State to CanRecived once the count reaches target and to NoRecived below it. Desc looks up a
 * text key built from name, and ProgressStr shows Value against TargetValue.
 */
using System.Diagnostics;
using Core;

/// <summary>
/// 充值钻石总量
/// </summary>
public class DayRechargeTotalTarget : ActivityTarget, ITaskTarget
{
	protected readonly int target;

	private readonly string name;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int current;

	private static object __fix_get_Value__;

	private static object __fix_set_Value__;

	private static object __fix_get_TargetValue__;

	private static object __fix_get_Desc__;

	private static object __fix_get_ProgressStr__;

	private static object __fix_SetState__;

	private static object __c_fix_ctor__;

	public int Value
	{
		get
		{
			if (__fix_get_Value__ != null)
			{
				return HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_Value__, this);
			}
			return current;
		}
		protected set
		{
			if (__fix_set_Value__ != null)
			{
				HotIL.Generated.FixerEx.__FixFunction_8__((HotIL.Fixer)__fix_set_Value__, this, value);
				return;
			}
			current = value;
		}
	}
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
	public string Desc
	{
		get
		{
			if (__fix_get_Desc__ != null)
			{
				return (string)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_Desc__, this);
			}
			// The key is "##" plus name, with TargetValue as its argument.
			return Language.Trans("##" + name, TargetValue);
		}
	}
	public string ProgressStr
	{
		get
		{
			if (__fix_get_ProgressStr__ != null)
			{
				return (string)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_ProgressStr__, this);
			}
			return Language.Trans("##8224", Value, TargetValue);
		}
	}
	public bool SetState(int count, bool over, bool stop)
	{
		if (__fix_SetState__ != null)
		{
			return (bool)HotIL.Generated.FixerEx.__FixFunction_77__((HotIL.Fixer)__fix_SetState__, this, count, over, stop);
		}
		// Stored before the Recived check, so a claimed target still reports the latest count and
		// flags.
		Value = count;
		Over = over;
		Stop = stop;
		if (State == ActivityItemState.Recived)
		{
			return false;
		}
		// Example with TargetValue 100: count 50 gives NoRecived, and count 100 or more gives
		// CanRecived. There is no Unlock case here.
		ActivityItemState activityItemState = (Value < TargetValue) ? ActivityItemState.NoRecived : ActivityItemState.CanRecived;
		// Returns false when the new state equals the current one.
		if (activityItemState == State)
		{
			return false;
		}
		State = activityItemState;
		return true;
	}
	public DayRechargeTotalTarget()
	{
		target = 0;
		// name starts as null, and nothing in this class assigns it.
		name = null;
		if (__c_fix_ctor__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
			return;
		}
	}
}

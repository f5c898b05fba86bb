/*
 * Single-recharge target tied to a day number. value holds the recharged amount, set from bytes by
 * ReadBytes or increased by AddMoney, and target is the amount needed. SetState(int, bool)
 * compares the current day with day to set Over, Stop and State, and leaves State alone once it is
 * Recived. Desc and ProgressStr build localized text through Language.Trans, and ProgressStr
 * formats both amounts with Money2Str.
 */
using Core;

/// <summary>
/// 单笔充值钻石
/// </summary>
public class DayRechargeTarget : ActivityTarget, ITaskTarget
{
	private readonly int target;

	private int value;

	public readonly int day;

	/// <summary>
	/// Backs the overriding Over property. The base class's own over field is separate and is not
	/// touched here.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool over;

	private static object __fix_get_Value__;

	private static object __fix_get_TargetValue__;

	private static object __fix_get_Over__;

	private static object __fix_set_Over__;

	private static object __fix_get_Desc__;

	private static object __fix_get_ProgressStr__;

	private static object __fix_SetState__;

	private static object __fix_ReadBytes__;

	private static object __fix_AddMoney__;

	private static object __c_fix_ctor__;

	public int Value
	{
		get
		{
			if (__fix_get_Value__ != null)
			{
				return HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_Value__, this);
			}
			return value;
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
	public override bool Over
	{
		get
		{
			if (__fix_get_Over__ != null)
			{
				return (bool)HotIL.Generated.FixerEx.__FixFunction_14__((HotIL.Fixer)__fix_get_Over__, this);
			}
			return over;
		}
		protected set
		{
			if (__fix_set_Over__ != null)
			{
				HotIL.Generated.FixerEx.__FixFunction_9__((HotIL.Fixer)__fix_set_Over__, this, value);
				return;
			}
			over = value;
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
			return Language.Trans("##8801", day);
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
			return Language.Trans("##8753", Number2StringUtils.Money2Str(value), Number2StringUtils.Money2Str(TargetValue));
		}
	}
	/// <summary>
	/// 更新状态
	/// </summary>
	/// <returns><c>true</c>，如果状态发生改变.</returns>
	/// <param name="day">Day.</param>
	public bool SetState(int day, bool stop)
	{
		if (__fix_SetState__ != null)
		{
			return (bool)HotIL.Generated.FixerEx.__FixFunction_76__((HotIL.Fixer)__fix_SetState__, this, day, stop);
		}
		// Over and Stop are written even when State is Recived, because they come before that
		// check.
		Over = (day > this.day);
		Stop = stop;
		if (State == ActivityItemState.Recived)
		{
			return false;
		}
		// Days before day give Unlock, and from day onward the amount decides. Example with day 3,
		// TargetValue 100 and value 120: day 2 gives Unlock, day 3 gives CanRecived, and day 4
		// gives CanRecived with Over true.
		ActivityItemState activityItemState = (day < this.day) ? ActivityItemState.Unlock : ((value >= TargetValue) ? ActivityItemState.CanRecived : ActivityItemState.NoRecived);
		// Returns true only when State actually changes.
		if (activityItemState == State)
		{
			return false;
		}
		State = activityItemState;
		return true;
	}
	public void ReadBytes(ByteArray data)
	{
		if (__fix_ReadBytes__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_ReadBytes__, this, data);
			return;
		}
		// Overwrites value, and AddMoney then adds on top of the last value read.
		value = data.ReadInt32();
	}
	public void AddMoney(int money)
	{
		if (__fix_AddMoney__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_8__((HotIL.Fixer)__fix_AddMoney__, this, money);
			return;
		}
		value += money;
	}

	public DayRechargeTarget()
	{
		target = 0;
		value = 0;
		day = 0;
		if (__c_fix_ctor__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
			return;
		}
	}
}

/*
 * TimeQueue is the base for timed queue entries that hold an id, a total time, a completion time
 * and a queue id. GetRemainingtime subtracts the server's current UTC value from CompleteTime.
 * GetAccelerateCoin turns that remainder into a speed-up price through the power curve in
 * CalculationTime2Coin. Each accessor and method first checks its static hook object and returns
 * the HotIL.Generated.FixerEx result when one is set.
 */
using UnityEngine;
using Core;

public abstract class TimeQueue
{
	private static object __fix_set_Id__;
	private static object __fix_get_Id__;
	private static object __fix_set_TotalTime__;
	private static object __fix_get_TotalTime__;
	private static object __fix_set_CompleteTime__;
	private static object __fix_get_CompleteTime__;
	private static object __fix_set_QueueID__;
	private static object __fix_get_QueueID__;
	private static object __fix_GetRemainingtime__;
	private static object __fix_GetAccelerateCoin__;
	private static object __fix_CalculationTime2Coin__;
	private static object __c_fix_ctor__;

	/// <summary>
	/// DebuggerBrowsable Never hides the backing fields from debugger variable views, leaving the
	/// properties visible.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int id;
	public int Id
	{
		// The setter is protected, so only TimeQueue and derived types can assign Id.
		protected set
		{
			if (__fix_set_Id__ != null)
			{
				HotIL.Generated.FixerEx.__FixFunction_8__((HotIL.Fixer)__fix_set_Id__, (object)this, value);
				return;
			}
			this.id = value;
		}
		get
		{
			if (__fix_get_Id__ != null)
				return (int)HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_Id__, (object)this);
			return this.id;
		}
	}

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int totalTime;
	public int TotalTime
	{
		set
		{
			if (__fix_set_TotalTime__ != null)
			{
				HotIL.Generated.FixerEx.__FixFunction_8__((HotIL.Fixer)__fix_set_TotalTime__, (object)this, value);
				return;
			}
			this.totalTime = value;
		}
		get
		{
			if (__fix_get_TotalTime__ != null)
				return (int)HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_TotalTime__, (object)this);
			return this.totalTime;
		}
	}

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int completeTime;
	/// <summary>
	/// Absolute completion time on the same scale as ServerDateSync.Instance.ServerUTC, which
	/// GetRemainingtime subtracts from it.
	/// </summary>
	public int CompleteTime
	{
		set
		{
			if (__fix_set_CompleteTime__ != null)
			{
				HotIL.Generated.FixerEx.__FixFunction_8__((HotIL.Fixer)__fix_set_CompleteTime__, (object)this, value);
				return;
			}
			this.completeTime = value;
		}
		get
		{
			if (__fix_get_CompleteTime__ != null)
				return (int)HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_CompleteTime__, (object)this);
			return this.completeTime;
		}
	}

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private byte queueId;
	public byte QueueID
	{
		set
		{
			if (__fix_set_QueueID__ != null)
			{
				HotIL.Generated.FixerEx.__FixFunction_11__((HotIL.Fixer)__fix_set_QueueID__, (object)this, value);
				return;
			}
			this.queueId = value;
		}
		get
		{
			if (__fix_get_QueueID__ != null)
				return (byte)HotIL.Generated.FixerEx.__FixFunction_10__((HotIL.Fixer)__fix_get_QueueID__, (object)this);
			return this.queueId;
		}
	}

	protected TimeQueue()
	{
		if (__c_fix_ctor__ != null)
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, (object)this);
	}

	public virtual int GetRemainingtime()
	{
		if (__fix_GetRemainingtime__ != null)
			return (int)HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_GetRemainingtime__, (object)this);
		// For example, CompleteTime 1000 and server time 940 give 60. A time already past gives a
		// negative difference, which the next line turns into 0.
		int time = this.CompleteTime - ServerDateSync.Instance.ServerUTC;
		time = time < 0 ? 0 : time;
		return time;
	}

	public virtual int GetAccelerateCoin()
	{
		if (__fix_GetAccelerateCoin__ != null)
			return (int)HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_GetAccelerateCoin__, (object)this);
		// The float cost is truncated toward zero by the int cast. A result under 1 is raised to
		// 1, so even a finished queue costs 1 coin.
		int coin = (int)TimeQueue.CalculationTime2Coin(this.GetRemainingtime());
		coin = coin < 1 ? 1 : coin;
		return coin;
	}

	public static float CalculationTime2Coin(int duration)
	{
		if (__fix_CalculationTime2Coin__ != null)
			return (float)HotIL.Generated.FixerEx.__FixFunction_413__((HotIL.Fixer)__fix_CalculationTime2Coin__, duration);
		// Negative durations cost 0.
		if (duration < 0)
		{
			return 0;
		}
		// Cost is 0.10795 times duration to the power 0.837. Duration 1000 gives about 324.3 ×
		// 0.10795 ≈ 35.0, and duration 10 gives about 0.74, which GetAccelerateCoin raises to 1.
		return Mathf.Pow(duration, 0.837f) * 0.10795f;
	}
}

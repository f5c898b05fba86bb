/*
 * Base for activity goal entries loaded through BaseConfig. Each entry holds the owning activity
 * id, an award id and three flags: Over, Stop and State. SetState changes State only while it is
 * not Recived. Recive marks the entry Recived before showing and unpacking the award, so any later
 * SetState call returns false. UpdateByte has no body here and throws unless its hook is set, so
 * subclasses that are read from bytes must override it. Every member checks its static hook field
 * first and, when it is set, returns HotIL.Generated.FixerEx's result instead.
 */
using System;
using System.Diagnostics;
using Core;
public class ActivityTarget : BaseConfig<ActivityTarget, ActivityTargetFactory>
{
	protected readonly ushort activitySid;

	protected readonly ushort awardSid;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool over;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool stop;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ActivityItemState state;

	private static object __fix_get_ActivitySid__;

	private static object __fix_get_Over__;

	private static object __fix_set_Over__;

	private static object __fix_get_Stop__;

	private static object __fix_set_Stop__;

	private static object __fix_get_Award__;

	private static object __fix_get_State__;

	private static object __fix_set_State__;

	private static object __fix_UpdateByte__;

	private static object __fix_SetState__;

	private static object __fix_SetStop__;

	private static object __fix_Recive__;

	private static object __c_fix_ctor__;

	public ushort ActivitySid
	{
		get
		{
			if (__fix_get_ActivitySid__ != null)
			{
				return HotIL.Generated.FixerEx.__FixFunction_24__((HotIL.Fixer)__fix_get_ActivitySid__, this);
			}
			return activitySid;
		}
	}
	/// <summary>
	/// Virtual so that a subclass can back it with its own field, as DayRechargeTarget does.
	/// </summary>
	public virtual bool Over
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
	/// <summary>
	/// 提前结束
	/// </summary>
	public virtual bool Stop
	{
		get
		{
			if (__fix_get_Stop__ != null)
			{
				return (bool)HotIL.Generated.FixerEx.__FixFunction_14__((HotIL.Fixer)__fix_get_Stop__, this);
			}
			return stop;
		}
		protected set
		{
			if (__fix_set_Stop__ != null)
			{
				HotIL.Generated.FixerEx.__FixFunction_9__((HotIL.Fixer)__fix_set_Stop__, this, value);
				return;
			}
			stop = value;
		}
	}
	public AwardData Award
	{
		get
		{
			if (__fix_get_Award__ != null)
			{
				return (AwardData)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_Award__, this);
			}
			// Looked up through CreateEntity by awardSid on every read rather than stored.
			return BaseConfig<AwardData, AwardFactory>.CreateEntity(awardSid);
		}
	}
	public ActivityItemState State
	{
		get
		{
			if (__fix_get_State__ != null)
			{
				return (ActivityItemState)HotIL.Generated.FixerEx.__FixFunction_73__((HotIL.Fixer)__fix_get_State__, this);
			}
			return state;
		}
		protected set
		{
			if (__fix_set_State__ != null)
			{
				HotIL.Generated.FixerEx.__FixFunction_74__((HotIL.Fixer)__fix_set_State__, this, value);
				return;
			}
			state = value;
		}
	}
	public virtual ActivityTarget UpdateByte(ByteArray data)
	{
		if (__fix_UpdateByte__ != null)
		{
			return (ActivityTarget)HotIL.Generated.FixerEx.__FixFunction_18__((HotIL.Fixer)__fix_UpdateByte__, this, data);
		}
		throw new NotImplementedException("子类必须自己实现序列化方法：UpdateByte");
	}
	/// <summary>
	/// 更新状态
	/// </summary>
	/// <returns>是否需要更新缓存</returns>
	/// <param name="state"></param>
	public virtual bool SetState(ActivityItemState state)
	{
		if (__fix_SetState__ != null)
		{
			return (bool)HotIL.Generated.FixerEx.__FixFunction_75__((HotIL.Fixer)__fix_SetState__, this, state);
		}
		// Recived is final here. Once State is Recived, or when the new state equals the current
		// one, nothing is written and false signals that no cache update is needed.
		if (State == ActivityItemState.Recived || State == state)
		{
			return false;
		}
		State = state;
		return true;
	}
	public virtual void SetStop()
	{
		if (__fix_SetStop__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_SetStop__, this);
			return;
		}
		Stop = true;
	}
	public virtual void Recive()
	{
		if (__fix_Recive__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_Recive__, this);
			return;
		}
		// Set first, so any SetState call made afterwards returns false.
		State = ActivityItemState.Recived;
		AwardData award = Award;
		ShowAward.Show(award);
		// The same AwardData read once from Award is shown first and then unpacked.
		award.UnpackAward();
	}

	public ActivityTarget()
	{
		// Both ids are set to 0 before the hook check, so they are 0 when the hook runs.
		activitySid = 0;
		awardSid = 0;
		if (__c_fix_ctor__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
			return;
		}
	}
}

/*
 * Login-streak target with its own reward id and day count. Its Award hides the base property,
 * which is why Recive is overridden.
 */
using Core;
public class ContinuousLoginTarget : ActivityTarget
{
	protected readonly ushort reward;

	protected readonly int target;

	private static object __fix_get_Award__;

	private static object __fix_get_Day__;

	private static object __c_fix_ctor_0__;

	private static object __c_fix_ctor_1__;

	private static object __fix_Recive__;

	/// <summary>
	/// Not an override: code typed as ActivityTarget still reaches the base Award, which is keyed
	/// by awardSid.
	/// </summary>
	public AwardData Award
	{
		get
		{
			if (__fix_get_Award__ != null)
			{
				return (AwardData)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_Award__, this);
			}
			return BaseConfig<AwardData, AwardFactory>.CreateEntity(reward);
		}
	}
	public int Day
	{
		get
		{
			if (__fix_get_Day__ != null)
			{
				return HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_Day__, this);
			}
			return target;
		}
	}

	public ContinuousLoginTarget()
	{
		reward = 0;
		target = 0;
		if (__c_fix_ctor_0__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor_0__, this);
			return;
		}
	}
	/// <summary>
	/// The fields are zeroed and then given the arguments, and the hook receives the same two
	/// values afterwards.
	/// </summary>
	public ContinuousLoginTarget(ushort rewardSid, int target)
	{
		reward = 0;
		this.target = 0;
		reward = rewardSid;
		this.target = target;
		if (__c_fix_ctor_1__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_52__((HotIL.Fixer)__c_fix_ctor_1__, this, rewardSid, target);
			return;
		}
	}

	public override void Recive()
	{
		if (__fix_Recive__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_Recive__, this);
			return;
		}
		// Repeats the base Recive steps so that Award here binds to this class's reward id.
		State = ActivityItemState.Recived;
		AwardData award = Award;
		ShowAward.Show(award);
		award.UnpackAward();
	}
}

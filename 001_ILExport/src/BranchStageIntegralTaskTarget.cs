/*
 * Activity target with a description id, a task type, a target amount and a public guideSid, all
 * readonly and read through hook-checked properties.
 */
using Core;
public class BranchStageIntegralTaskTarget : ActivityTarget
{
	private readonly ushort desc;

	private readonly byte taskType;

	private readonly int target;

	/// <summary>
	/// A public field with no property or hook around it, unlike the other three.
	/// </summary>
	public readonly ushort guideSid;

	private static object __fix_get_Desc__;

	private static object __fix_get_TaskType__;

	private static object __fix_get_TargetValue__;

	private static object __c_fix_ctor__;

	public string Desc
	{
		get
		{
			if (__fix_get_Desc__ != null)
			{
				return (string)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_Desc__, this);
			}
			// Reaches the Describe entry's ExLang through GetConfig, where
			// BranchStageIntegralDescTarget.Desc uses CreateEntity.
			return BaseConfig<Describe, DescribeFactory>.GetConfig(desc).ExLang;
		}
	}
	public byte TaskType
	{
		get
		{
			if (__fix_get_TaskType__ != null)
			{
				return HotIL.Generated.FixerEx.__FixFunction_10__((HotIL.Fixer)__fix_get_TaskType__, this);
			}
			return taskType;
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

	public BranchStageIntegralTaskTarget()
	{
		desc = 0;
		taskType = 0;
		target = 0;
		guideSid = 0;
		if (__c_fix_ctor__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
			return;
		}
	}
}

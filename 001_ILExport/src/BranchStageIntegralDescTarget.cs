/*
 * Activity target with a description id, a task type byte and an integral amount, all read-only.
 * Desc turns the id into text through the Describe entry's ExLang.
 */
using Core;
public class BranchStageIntegralDescTarget : ActivityTarget
{
	private readonly ushort desc;

	private readonly byte taskType;

	private readonly int integral;

	private static object __fix_get_Desc__;

	private static object __fix_get_TaskType__;

	private static object __fix_get_DescSid__;

	private static object __fix_get_Integral__;

	private static object __c_fix_ctor__;

	public string Desc
	{
		get
		{
			if (__fix_get_Desc__ != null)
			{
				return (string)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_Desc__, this);
			}
			// Resolved through CreateEntity on each read, while DescSid returns the raw id
			// instead.
			return BaseConfig<Describe, DescribeFactory>.CreateEntity(desc).ExLang;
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
	public ushort DescSid
	{
		get
		{
			if (__fix_get_DescSid__ != null)
			{
				return HotIL.Generated.FixerEx.__FixFunction_24__((HotIL.Fixer)__fix_get_DescSid__, this);
			}
			return desc;
		}
	}
	public int Integral
	{
		get
		{
			if (__fix_get_Integral__ != null)
			{
				return HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_Integral__, this);
			}
			return integral;
		}
	}

	public BranchStageIntegralDescTarget()
	{
		// All three fields are 0 before the hook runs, and nothing in this class assigns them
		// afterwards.
		desc = 0;
		taskType = 0;
		integral = 0;
		if (__c_fix_ctor__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
			return;
		}
	}
}

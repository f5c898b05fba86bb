/*
 * Activity target that adds nothing to ActivityTarget except its own hook-checked constructor.
 */
using Core;

public class DayLoginTarget : ActivityTarget
{
	private static object __c_fix_ctor__;

	public DayLoginTarget()
	{
		if (__c_fix_ctor__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
			return;
		}
	}
}

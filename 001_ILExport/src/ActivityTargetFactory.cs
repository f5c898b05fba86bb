/*
 * Factory type that ActivityTarget names in its BaseConfig base. Its constructor only checks its
 * hook.
 */
using Core;

public class ActivityTargetFactory : ConfigFactory<ActivityTargetFactory>
{
	private static object __c_fix_ctor__;

	public ActivityTargetFactory()
	{
		if (__c_fix_ctor__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
			return;
		}
	}
}

/// <summary>
/// Holds a stage sid together with a level and a count, all set once through private setters in the
/// constructor. Each getter, each setter, the constructor and ToString check their own static hook
/// field first. When that field is set, they use HotIL.Generated.FixerEx's result instead of the
/// plain field.
/// </summary>
public class StageData
{

	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private ushort sid;

	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int level;

	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int count;

	private static object __fix_get_Sid__;

	private static object __fix_set_Sid__;

	private static object __fix_get_Level__;

	private static object __fix_set_Level__;

	private static object __fix_get_Count__;

	private static object __fix_set_Count__;

	private static object __c_fix_ctor__;

	private static object __fix_ToString__;

	/// <summary>
	/// 关卡sid
	/// </summary>
	public ushort Sid
	{
		get
		{
			if (__fix_get_Sid__ != null)
			{
				return HotIL.Generated.FixerEx.__FixFunction_24__((HotIL.Fixer)__fix_get_Sid__, this);
			}
			return sid;
		}
		// Private, so the value only changes inside this class, which in practice means only in
		// the constructor.
		private set
		{
			if (__fix_set_Sid__ != null)
			{
				HotIL.Generated.FixerEx.__FixFunction_29__((HotIL.Fixer)__fix_set_Sid__, this, value);
				return;
			}
			sid = value;
		}
	}
	/// <summary>
	/// 第一次到达的轮数
	/// </summary>
	public int Level
	{
		get
		{
			if (__fix_get_Level__ != null)
			{
				return HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_Level__, this);
			}
			return level;
		}
		private set
		{
			if (__fix_set_Level__ != null)
			{
				HotIL.Generated.FixerEx.__FixFunction_8__((HotIL.Fixer)__fix_set_Level__, this, value);
				return;
			}
			level = value;
		}
	}
	/// <summary>
	/// 到达次数
	/// </summary>
	public int Count
	{
		get
		{
			if (__fix_get_Count__ != null)
			{
				return HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_Count__, this);
			}
			return count;
		}
		private set
		{
			if (__fix_set_Count__ != null)
			{
				HotIL.Generated.FixerEx.__FixFunction_8__((HotIL.Fixer)__fix_set_Count__, this, value);
				return;
			}
			count = value;
		}
	}
	public StageData(ushort sid, int level, int count)
	{
		// Goes through the setters, so their hooks apply. The constructor hook then runs with the
		// same three arguments.
		Sid = sid;
		Level = level;
		Count = count;
		if (__c_fix_ctor__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_69__((HotIL.Fixer)__c_fix_ctor__, this, sid, level, count);
			return;
		}
	}

	public override string ToString()
	{
		if (__fix_ToString__ != null)
		{
			return (string)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_ToString__, this);
		}
		// Reads through the getters. For sid 5, level 2 and count 3 it gives "Sid = 5, Level = 2,
		// Count = 3".
		return string.Format("Sid = {0}, Level = {1}, Count = {2}", Sid, Level, Count);
	}
}

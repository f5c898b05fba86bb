/*
 * Keeps a table of Achievement entries keyed by ushort id. ReadByte fills the whole table from a
 * ByteArray, and RefreshByte updates one entry and broadcasts an "AchievementRefresh" command for
 * it. GetAchievements filters the entries by type and orders them, and GetCount and HaveCompleted
 * both build on its result. Each method and the constructor first checks its own static hook
 * field; when that field is set, the call goes to HotIL.Generated.FixerEx and that result is used
 * instead of the body.
 */
using System;
using System.Collections.Generic;
using Core;
public class AchievementManager
{
	/// <summary>
	/// Created in the constructor before the hook check, so the methods below never see it null.
	/// </summary>
	private Dictionary<ushort, Achievement> dict;

	private static object __fix_GetAchievements__;

	private static object __fix_Sort__;

	private static object __fix_GetCount__;

	private static object __fix_HaveCompleted__;

	private static object __fix_RefreshByte__;

	private static object __fix_ReadByte__;

	private static object __c_fix_ctor__;

	/// <summary>
	/// 获取某个类型的成就列表
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public List<Achievement> GetAchievements(byte type)
	{
		if (__fix_GetAchievements__ != null)
		{
			return (List<Achievement>)HotIL.Generated.FixerEx.__FixFunction_70__((HotIL.Fixer)__fix_GetAchievements__, this, type);
		}
		List<Achievement> list = new List<Achievement>();
		foreach (Achievement value in dict.Values)
		{
			if (value.Type == type)
			{
				list.Add(value);
			}
		}
		list.Sort(Sort);
		return list;
	}

	private int Sort(Achievement ach1, Achievement ach2)
	{
		if (__fix_Sort__ != null)
		{
			return HotIL.Generated.FixerEx.__FixFunction_71__((HotIL.Fixer)__fix_Sort__, this, ach1, ach2);
		}
		// Rank is 1 when not Completed, 2 when Completed but not Over, and 0 when Completed and
		// Over. Returning num2 - num puts the higher rank first: ranks 2 and 1 give -1, so ach1
		// sorts ahead.
		int num = (!ach1.Completed) ? 1 : ((!ach1.Over) ? 2 : 0);
		int num2 = (!ach2.Completed) ? 1 : ((!ach2.Over) ? 2 : 0);
		return num2 - num;
	}

	/// <summary>
	/// 返回int[2] {completeCount, total}
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public int[] GetCount(byte type)
	{
		if (__fix_GetCount__ != null)
		{
			return (int[])HotIL.Generated.FixerEx.__FixFunction_70__((HotIL.Fixer)__fix_GetCount__, this, type);
		}
		// num counts entries whose Over flag is set, and the second array element is the total for
		// the type.
		int num = 0;
		List<Achievement> achievements = GetAchievements(type);
		if (achievements != null)
		{
			foreach (Achievement item in achievements)
			{
				if (item.Over)
				{
					num++;
				}
			}
		}
		return new int[2]
		{
			num,
			achievements.Count
		};
	}

	public bool HaveCompleted(byte type)
	{
		if (__fix_HaveCompleted__ != null)
		{
			return (bool)HotIL.Generated.FixerEx.__FixFunction_72__((HotIL.Fixer)__fix_HaveCompleted__, this, type);
		}
		List<Achievement> achievements = GetAchievements(type);
		foreach (Achievement item in achievements)
		{
			// This is the same case that Sort ranks 2 and places first.
			if (item.Completed && !item.Over)
			{
				return true;
			}
		}
		return false;
	}

	public void RefreshByte(ByteArray data)
	{
		if (__fix_RefreshByte__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_RefreshByte__, this, data);
			return;
		}
		// An id that is not in dict makes the indexer throw KeyNotFoundException.
		ushort key = data.ReadUInt16();
		dict[key].ReadByte(data);
		CMDCenter.DispatchCmd("AchievementRefresh", dict[key]);
	}

	public void ReadByte(ByteArray data)
	{
		if (__fix_ReadByte__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_ReadByte__, this, data);
			return;
		}
		// Replaces the whole table, and dict.Add throws if the same id appears twice in one
		// stream.
		dict.Clear();
		int num = data.ReadInt16();
		for (int i = 0; i < num; i++)
		{
			ushort key = data.ReadUInt16();
			dict.Add(key, BaseConfig<Achievement, AchievementFactory>.CreateEntity(key).ReadByte(data));
		}
	}

	public AchievementManager()
	{
		dict = new Dictionary<ushort, Achievement>();
		if (__c_fix_ctor__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
			return;
		}
	}
}

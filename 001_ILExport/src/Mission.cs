/*
 * Mission is a config entry built from fixed fields that hold text, reward, guide and target ids,
 * plus a live progress counter. ReadByte or UpdateEvent moves that counter, and the display
 * properties turn it into clamped values, ratios and localized text. Go sends the player toward
 * the task and Recive shows and unpacks the reward. The static helpers build epic missions from
 * EpicMissionFactory samples, and each tags its result with TYPE_EPIC through Init(byte). Every
 * member first checks its own static hook object, and if one is set it returns the
 * HotIL.Generated.FixerEx result without running its body.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;

/// <summary>
/// 任务
/// </summary>
public class Mission : BaseConfig<Mission, MissionFactory>
{
	/// <summary>
	/// One hook slot per member, each checked at the top of that member. A null slot means the body
	/// below runs.
	/// </summary>
	private static object __fix_get_Type__;
	private static object __fix_get_Reward__;
	private static object __fix_get_Value__;
	private static object __fix_get_Name__;
	private static object __fix_get_Detailed__;
	private static object __fix_get_IsCompleted__;
	private static object __fix_get_ProgressValue__;
	private static object __fix_get_NameProgressStr__;
	private static object __fix_get_ProgressStr__;
	private static object __fix_get_Icon__;
	private static object __fix_Recive__;
	private static object __fix_Go__;
	private static object __fix_UpdateEvent__;
	private static object __fix_Init_0__;
	private static object __fix_Init_1__;
	private static object __fix_InitMission__;
	private static object __fix_GetCmds__;
	private static object __fix_ReadByte__;
	private static object __fix_ToString__;
	private static object __fix_GetEpicMission__;
	private static object __fix_GetEpicMissions__;
	private static object __fix_CreateEpicMission__;
	private static object __fix_CreateEpicMissions__;
	private static object __c_fix_ctor__;

	/// <summary>
	/// 任务类型 : 主线任务
	/// </summary>
	public const byte TYPE_MAIN = 1;

	/// <summary>
	/// 任务类型 : epic任务
	/// </summary>
	public const byte TYPE_EPIC = 2;

	/// <summary>
	/// 任务类型
	/// </summary>
	public byte Type
	{
		get
		{
			if (__fix_get_Type__ != null)
				return (byte)HotIL.Generated.FixerEx.__FixFunction_10__((HotIL.Fixer)__fix_get_Type__, (object)this);
			return t_type;
		}
	}

	// – 1字节定长大数据 – 1 - 任务类型
	protected readonly byte t_type;

	/// <summary>
	/// 子执行数据
	/// </summary>
	protected readonly int t_subData;

	//   2字节索引 - 2 - 任务名字
	//	 2字节索引 - 3 - 任务详细描述
	//	 2字节索引 - 4 - 任务进度单位
	//	 2字节索引 - 5 - 任务图标路径
	//	 2字节索引 - 6 - 引导系统
	//	 2字节索引 - 7 - 引导目标1
	//   2字节索引 - 8 - 任务的数值条件 

	protected readonly ushort t_nameSid;
	protected readonly ushort t_detailSid;
	protected readonly string t_icon;
	protected readonly ushort t_guideSid;
	protected readonly ushort[] t_targetSid;
	/// <summary>
	/// Target count for completion. Value, IsCompleted, ProgressValue and the progress strings all
	/// compare against it.
	/// </summary>
	public readonly int t_count;

	/// <summary>
	///  2字节索引 - 9 - 任务奖励
	/// </summary>
	protected readonly ushort t_reward;

	/// <summary>
	///  任务的数值条件
	/// </summary>
	protected int value;

	/// <summary>
	/// 任务类型
	/// </summary>
	protected byte missionType;

	/// <summary>
	/// 领取奖励
	/// </summary>
	public AwardData Reward
	{
		get
		{
			if (__fix_get_Reward__ != null)
				return (AwardData)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_Reward__, (object)this);
			// A zero reward id means no reward and yields null. Any other id builds an AwardData
			// entity on each read.
			return t_reward == 0 ? null : BaseConfig<AwardData, AwardFactory>.CreateEntity(t_reward);
		}
	}

	/// <summary>
	/// 前置任务
	/// </summary>
	public readonly ushort pre;

	/// <summary>
	/// 任务顺序
	/// </summary>
	public readonly int order;

	/// <summary>
	/// 排序系数
	/// </summary>
	public readonly int sliver;

	public Mission()
	{
		if (__c_fix_ctor__ != null)
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, (object)this);
	}

	/// <summary>
	/// 任务进度
	/// </summary>
	public int Value
	{
		get
		{
			if (__fix_get_Value__ != null)
				return (int)HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_Value__, (object)this);
			// Progress clamped to t_count for display, so value 12 with t_count 10 reads as 10.
			return value > t_count ? t_count : value;
		}
	}

	/// <summary>
	/// 任务名称
	/// </summary>
	public string Name
	{
		get
		{
			if (__fix_get_Name__ != null)
				return (string)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_Name__, (object)this);
			// A zero text id yields null. Otherwise the text is the ExLang of the matching
			// Describe config.
			return t_nameSid == 0 ? null : BaseConfig<Describe, DescribeFactory>.GetConfig(t_nameSid).ExLang;
		}
	}

	/// <summary>
	/// 任务详细描述
	/// </summary>
	public string Detailed
	{
		get
		{
			if (__fix_get_Detailed__ != null)
				return (string)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_Detailed__, (object)this);
			return t_detailSid == 0 ? null : BaseConfig<Describe, DescribeFactory>.GetConfig(t_detailSid).ExLang;
		}
	}

	/// <summary>
	/// 任务是否完成
	/// </summary>
	public bool IsCompleted
	{
		get
		{
			if (__fix_get_IsCompleted__ != null)
				return (bool)HotIL.Generated.FixerEx.__FixFunction_14__((HotIL.Fixer)__fix_get_IsCompleted__, (object)this);
			// Uses the unclamped value, so any value at or past t_count counts as complete.
			return value >= t_count;
		}
	}

	/// <summary>
	/// 当前进度
	/// </summary>
	public float ProgressValue
	{
		get
		{
			if (__fix_get_ProgressValue__ != null)
				return (float)HotIL.Generated.FixerEx.__FixFunction_51__((HotIL.Fixer)__fix_get_ProgressValue__, (object)this);
			// Unclamped ratio, so value 12 with t_count 10 gives 1.2 rather than 1.
			return (float)value / t_count;
		}
	}

	/// <summary>
	/// 进度文字
	/// </summary>
	public virtual string NameProgressStr
	{
		get
		{
			if (__fix_get_NameProgressStr__ != null)
				return (string)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_NameProgressStr__, (object)this);
			// Formats the name, the clamped Value and t_count with "N0" (group separators, no
			// decimals) into the "##8746" localized template.
			return Language.Trans("##8746", Name, Value.ToString("N0"), t_count.ToString("N0"));
		}
	}

	/// <summary>
	/// 进度文字
	/// </summary>
	public virtual string ProgressStr
	{
		get
		{
			if (__fix_get_ProgressStr__ != null)
				return (string)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_ProgressStr__, (object)this);
			return Language.Trans("##8050", Value.ToString("N0"), t_count.ToString("N0"));
		}
	}

	/// <summary>
	/// 任务图标
	/// </summary>
	public Sprite Icon
	{
		get
		{
			if (__fix_get_Icon__ != null)
				return (Sprite)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_Icon__, (object)this);
			// An empty or null icon path yields null and skips the resource lookup.
			return string.IsNullOrEmpty(t_icon) ? null : ResourceManager.Instance.GetAsset<Sprite>(t_icon);
		}
	}

	/// <summary>
	/// 领取奖励
	/// </summary>
	public virtual void Recive()
	{
		if (__fix_Recive__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_Recive__, (object)this);
			return;
		}
		// Reads Reward once so the same AwardData instance is both shown and unpacked.
		var award = Reward;
		ShowAward.Show(award, null);
		award.UnpackAward();
	}

	/// <summary>
	/// 去完成(引导到任务完成处)
	/// </summary>
	public virtual void Go()
	{
		if (__fix_Go__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_Go__, (object)this);
			return;
		}
		// Guide ids 1007 and 1008 leave the open windows in place. Every other guide id closes all
		// windows before hinting.
		if (t_guideSid != 1008 && t_guideSid != 1007)
		{
			UIManager.Instance.CloseAllWindows();
		}

		// Guide 1003 hints with this mission's sid and missionType. Other guides use the first
		// target id when one exists, otherwise the guide id alone.
		if (t_guideSid == 1003)
		{
			HintExtendManger.Instance.Hint(1003, sid, missionType); //活动
		}

		else if (t_targetSid != null && t_targetSid.Length > 0)
		{
			HintExtendManger.Instance.Hint(t_guideSid, t_targetSid[0]);
		}
		else
			HintExtendManger.Instance.Hint(t_guideSid);
	}

	/// <summary>
	/// 事件更新回调任务进度
	/// </summary>
	public virtual bool UpdateEvent(string cmd, params object[] args)
	{
		if (__fix_UpdateEvent__ != null)
			return (bool)HotIL.Generated.FixerEx.__FixFunction_36__((HotIL.Fixer)__fix_UpdateEvent__, (object)this, cmd, args);
		// As written here GetCmds returns null, so the method returns false unless an override or
		// hook supplies commands.
		string[] cmds = GetCmds();

		if (cmds != null)
		{
			foreach (string newCmd in cmds)
			{
				if (cmd == newCmd)
				{
					// Stops at the first matching command. It snapshots value, reruns InitMission,
					// and reports true only if value changed.
					int beforeValue = value;

					InitMission();

					return !(beforeValue == value);
				}
			}
		}

		return false;
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public override void Init()
	{
		if (__fix_Init_0__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_Init_0__, (object)this);
			return;
		}
		base.Init();
		// Runs base.Init first, then marks the mission as main-line.
		missionType = TYPE_MAIN;
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public virtual Mission Init(byte type)
	{
		// Same as Init() but keeps the given type and returns this, so factory calls can chain it.
		if (__fix_Init_1__ != null)
			return (Mission)HotIL.Generated.FixerEx.__FixFunction_70__((HotIL.Fixer)__fix_Init_1__, (object)this, type);
		base.Init();
		missionType = type;
		return this;
	}

	/// <summary>
	/// 初始化任务
	/// </summary>
	public virtual void InitMission()
	{
		// Without a hook the body does nothing. UpdateEvent and ReadByte(init: true) call it to
		// recompute value.
		if (__fix_InitMission__ != null)
		{
			HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_InitMission__, (object)this);
			return;
		}
	}

	/// <summary>
	/// 通过命令处理
	/// </summary>
	public virtual string[] GetCmds()
	{
		if (__fix_GetCmds__ != null)
			return (string[])HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_GetCmds__, (object)this);
		// Null means the mission reacts to no event commands.
		return null;
	}

	/// <summary>
	/// 读取字段
	/// </summary>
	public virtual Mission ReadByte(ByteArray data, bool init = false)
	{
		if (__fix_ReadByte__ != null)
			return (Mission)HotIL.Generated.FixerEx.__FixFunction_133__((HotIL.Fixer)__fix_ReadByte__, (object)this, data, init);
		// Reads one 32-bit integer into value before any InitMission call, so the recompute starts
		// from the stored progress.
		value = data.ReadInt32();

		// 要求进行初始化任务
		if (init) InitMission();

		return this;
	}

	/// <summary>
	/// 任务序列化输出
	/// </summary>
	public override string ToString()
	{
		if (__fix_ToString__ != null)
			return (string)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_ToString__, (object)this);
		// Value here is the clamped progress, shown next to the raw target count.
		return string.Format("[Mission: sid = {0}, Name = {1}, Detailed = {2}, Value = {3}, Count = {4}", sid, Name, Detailed, Value, t_count);
	}

	/// <summary>
	/// 创建任务
	/// </summary>
	public static Mission GetEpicMission(ushort sid)
	{
		if (__fix_GetEpicMission__ != null)
			return (Mission)HotIL.Generated.FixerEx.__FixFunction_91__((HotIL.Fixer)__fix_GetEpicMission__, sid);
		// Initializes and returns the sample object that GetSample gives back, without calling
		// Clone.
		return (EpicMissionFactory.Instance.GetSample(sid) as Mission).Init(TYPE_EPIC);
	}

	/// <summary>
	/// 获取所有任务
	/// </summary>
	public static Dictionary<ushort, Mission> GetEpicMissions()
	{
		if (__fix_GetEpicMissions__ != null)
			return (Dictionary<ushort, Mission>)HotIL.Generated.FixerEx.__FixFunction_0__((HotIL.Fixer)__fix_GetEpicMissions__);
		// Copies the samples into a new dictionary but does not call Init on them. A sample that
		// is not a Mission becomes a null entry.
		var samples = EpicMissionFactory.Instance.GetAllSample();

		var dict = new Dictionary<ushort, Mission>(samples.Count);

		// 复制字典
		foreach (var item in samples)
			dict.Add(item.Key,
				item.Value as Mission);

		return dict;
	}

	/// <summary>
	/// 创建任务
	/// </summary>
	public static Mission CreateEpicMission(ushort sid)
	{
		if (__fix_CreateEpicMission__ != null)
			return (Mission)HotIL.Generated.FixerEx.__FixFunction_91__((HotIL.Fixer)__fix_CreateEpicMission__, sid);
		// Unlike GetEpicMission, calls Clone on the sample first and initializes the clone as
		// TYPE_EPIC.
		return (EpicMissionFactory.Instance.GetSample(sid).Clone() as Mission).Init(TYPE_EPIC);
	}

	/// <summary>
	/// 获取所有任务
	/// </summary>
	public static Dictionary<ushort, Mission> CreateEpicMissions()
	{
		if (__fix_CreateEpicMissions__ != null)
			return (Dictionary<ushort, Mission>)HotIL.Generated.FixerEx.__FixFunction_0__((HotIL.Fixer)__fix_CreateEpicMissions__);
		var samples = EpicMissionFactory.Instance.GetAllSample();

		var dict = new Dictionary<ushort, Mission>(samples.Count);

		// 复制字典
		foreach (var item in samples)
		{
			// Each entry is cloned and runs Init() then Init(TYPE_EPIC). base.Init runs twice, and
			// the second call leaves missionType as TYPE_EPIC.
			var newMission = item.Value.Clone();

			newMission.Init();

			dict.Add(item.Key, (newMission as Mission).Init(TYPE_EPIC));
		}

		return dict;
	}
}

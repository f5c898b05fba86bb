/*
 * Defines seven-day activity targets whose progress and reward state come from server byte data,
 * and the base class for configured activity types. SevenDaysTarget.BytesRead stores raw progress
 * and the claimed flag and sets the current day. InitTarget then turns these into an Open flag and
 * an ActivityItemState. UpdateEvent repeats that only while the target is unreached and reports
 * whether the visible progress changed. The online-time target instead derives progress from
 * server UTC minus a start time. ActivityType holds the shared config fields and virtual hooks;
 * some hooks throw unless a subclass overrides them.
 */
using System;
using Core;
using UnityEngine;

/// <summary>活动目标基类
/// 
/// </summary>
public class SevenDaysTarget : ActivityTarget
{
    /// <summary>描述配置个ID
    /// 
    /// </summary>
    protected readonly ushort desc; public string Desc { [Fix]get { return BaseConfig<Describe, DescribeFactory>.GetConfig(desc).ExLang; } }
    /// <summary>目标值
    /// 
    /// </summary>
    protected readonly int target; public int TargetValue { [Fix]get { return target; } }
    /// <summary>7日乐购天数
    /// 
    /// </summary>
    protected readonly int day; public int Day { [Fix]get { return day; } }
    /// <summary>达成当前活动目标耗费的时间转换比率
    /// 
    /// </summary>
    protected readonly int convertTime;
    /// <summary>引导ID
    /// 
    /// </summary>
    public readonly ushort guideSid;

    /// <summary>当前天数
    /// 
    /// </summary>
    public int Today { [Fix]get; protected set; }

    /// <summary>达成目标
    /// 
    /// </summary>
    public bool Completed { [Fix]get { return Value >= TargetValue; } }

    /// <summary>是否开放领取奖励
    /// 
    /// </summary>
    public bool Open { [Fix]get; private set; }

    /// <summary>
    /// Raw progress exactly as read by BytesRead, before conversion by convertTime.
    /// </summary>
    protected int value;
    /// <summary>当前档次值
    /// </summary>
    public virtual int Value
    {
        // Integer division truncates, then the result is capped: with convertTime 60 and target 2,
        // raw 150 gives 2 and raw 90 gives 1; convertTime 0 or less uses the raw value.
        [Fix]
        get
        {
            int value = convertTime > 0 ? this.value / convertTime : this.value;
            return value > TargetValue ? TargetValue : value;
        }
    }
    /// <summary>是否领取奖励
    /// 
    /// </summary>
    public bool Finish { [Fix]get; private set; }

    [Fix]
    public void UpdateDay(int day)
    {
        // Only stores the day; Open is recomputed in InitTarget.
        this.Today = day;
    }

    [Fix]
    public override void Recive()
    {
        // Finish is set after the base call, so the next InitTarget on a completed target maps it
        // to Recived.
        base.Recive();
        Finish = true;
    }

    [Fix]
    public virtual SevenDaysTarget BytesRead(ByteArray data, int day)
    {
        // Field order is fixed: an Int32 progress, then a Boolean claimed flag. Returns this so
        // calls can be chained.
        this.value = data.ReadInt32();
        Finish = data.ReadBoolean();
        UpdateDay(day);

        return this;
    }

    [Fix]
    public virtual string[] GetCmds() { return null; }

    [Fix]
    public virtual bool UpdateEvent(string cmd, object[] args)
    {
        // Targets already claimable or claimed are left alone. Progress is snapshotted before
        // InitTarget, so the result is true only when the displayed Value moved.
        if (this.State == ActivityItemState.NoRecived)
        {
            int value = Value;
            InitTarget();
            return value != Value;
        }
        return false;
    }

    [Fix]
    public void Go()
    {
        // A guideSid of 0 means there is no guide to show.
        if (guideSid != 0)
        {
            HintExtendManger.Instance.Hint(guideSid);
        }
    }

    [Fix]
    public virtual void InitTarget()
    {
        // Claiming opens once the current day reaches the configured day, e.g. Today 3 and Day 3
        // gives true.
        Open = Today >= Day;
        // Unreached targets are NoRecived; reached ones are Recived if Finish is set, otherwise
        // CanRecived.
        SetState(Completed ? (Finish ? ActivityItemState.Recived : ActivityItemState.CanRecived) : ActivityItemState.NoRecived);
    }
}

/// <summary>升级目标
/// 
/// </summary>
public class SevenUpgradeTarget : ActivityTarget
{
    protected readonly int target;
}

/// <summary>累计登陆天数目标值
/// 
/// </summary>
public class TotalLoginTarget : ActivityTarget
{
    public readonly int target;
}

/// <summary>累计在线时间目标
/// 
/// </summary>
public class TotalOnlineTimeTarget : SevenDaysTarget
{
    /// <summary>开始时间
    /// 
    /// </summary>
    public int StartTime { [Fix]get; private set; }

    /// <summary>结束时间
    /// 
    /// </summary>
    public int EndTime { [Fix]get; private set; }

    public override int Value
    {
        [Fix]
        get { return (State == ActivityItemState.CanRecived || State == ActivityItemState.Recived) ? target : LoginTime; }
    }

    private int loginTime = 0;
    public int LoginTime { [Fix]get { return loginTime; } }

    [Fix]
    public override SevenDaysTarget BytesRead(ByteArray data, int day)
    {
        // The base reads progress and the claimed flag first. The start time is only set while the
        // reward is unclaimed.
        base.BytesRead(data, day);
        if (!Finish)
        {
            StartTime = Player.Instance.CreateTime;
            int curTime = ServerDateSync.Instance.ServerUTC;
        }
        return this;
    }

    [Fix]
    private void Complete()
    {
        RqtRefreshOnlineTime rqt = new RqtRefreshOnlineTime();
        rqt.Exec();
    }

    /// <summary>
    /// A static array shared by all instances, returned as-is by GetCmds.
    /// </summary>
    private static string[] Cmds = new string[] { "ServerTime" };
    [Fix]
    public override string[] GetCmds()
    {
        return Cmds;
    }

    [Fix]
    public override void InitTarget()
    {
        // A conversion ratio of 0 or less counts as 1. For example, 7200 seconds since StartTime
        // with convertTime 3600 gives 2. This runs before base.InitTarget so Completed sees the
        // fresh value.
        loginTime = (ServerDateSync.Instance.ServerUTC - StartTime) / (convertTime > 0 ? convertTime : 1);
        base.InitTarget();
    }
}

/// <summary>单笔冲值目标
/// 
/// </summary>
public class TotalRechargeTarget : ActivityTarget, ITaskTarget
{
    private readonly int target;
    public int Value { [Fix]get { return value; } }
    public int TargetValue { [Fix]get { return target; } }
    private readonly int day;
    /// <summary>
    /// The description is a fixed translation key, not per-config text.
    /// </summary>
    public string Desc { [Fix]get { return Core.Language.Trans("##8754"); } }
    /// <summary>
    /// Shows current and target amounts, each formatted as money.
    /// </summary>
    public string ProgressStr { [Fix]get { return Core.Language.Trans("##8753", Number2StringUtils.Money2Str(value), Number2StringUtils.Money2Str(TargetValue)); } }

    private int value = 0;
    private readonly string name;
    /// <summary>
    /// Over, Stop and value are always stored, even when the method returns false.
    /// </summary>
    [Fix]
    public bool SetState(int value, bool over, bool stop)
    {
        Over = over;
        Stop = stop;
        this.value = value;
        // Recived is final; later progress never reverts it.
        if (State == ActivityItemState.Recived) return false;
        ActivityItemState state = value >= TargetValue ? ActivityItemState.CanRecived : ActivityItemState.NoRecived;
        // Returns true only on a real state change. For example, target 100, value 120 and state
        // NoRecived becomes CanRecived and returns true.
        if (state == State) return false;
        this.State = state;
        return true;
    }
}

/// <summary>活动类型（配置文件对应的C#类）
/// 
/// </summary>
[Hotfix]
public class ActivityTypeFactory : ConfigFactory<ActivityTypeFactory>
{
}
/// <summary>
/// Activity Type
/// </summary>
public class ActivityType : BaseConfig<ActivityType, ActivityTypeFactory>
{
    protected readonly string name = string.Empty;
    protected readonly string desc = string.Empty;
    protected readonly byte recharge;
    protected readonly string icon = string.Empty;
    //id 的数组
    protected readonly ushort[] details;

    public readonly int priority;
    public readonly ushort heroSid;
    public readonly ushort equipSid;

    /// <summary>是否结束
    /// 
    /// </summary>
    public virtual bool Over { [Fix]get { return false; } }
    /// <summary>是否开放
    /// 
    /// </summary>
    protected bool open = true; public bool Open { [Fix]get { return open; } }

    /// <summary>结束时间
    /// 
    /// </summary>
    public int OverTime { [Fix]get; protected set; }

    /// <summary>名称
    /// 
    /// </summary>
    public string Name { [Fix]get { return Core.Language.Trans("##" + name); } }

    /// <summary>是否发送支付
    /// 
    /// </summary>
    public bool Recharge { [Fix]get { return recharge > 0; } }

    /// <summary>详情配置
    /// </summary>
    public string[] Details { [Fix]get { string[] retVal = new string[details.Length]; for (int i = 0; i < retVal.Length; i++) { var cfg = BaseConfig<Describe, DescribeFactory>.GetConfig(details[i]); retVal[i] = cfg.ExLang; } return retVal; } }
    /// <summary>绑定的图标
    /// </summary>
    public UnityEngine.Sprite Icon { [Fix]get { return string.IsNullOrEmpty(icon) ? null : ResourceManager.Instance.GetAsset<Sprite>(icon); } }

    /// <summary>级别，用于排序
    /// 
    /// </summary>
    public int Time { [Fix]get; protected set; }

    /// <summary>开始时间
    /// 
    /// </summary>
    public int StartTime { [Fix]get; protected set; }

    /// <summary>结束时间
    /// 
    /// </summary>
    public int EndTime { [Fix]get; protected set; }

    /// <summary>可领取
    /// 
    /// </summary>
    public virtual bool CanRecived { [Fix]get; protected set; }

    [Fix]
    public virtual void UpdatePay(ushort payId)
    {
    }

    [Fix]
    public virtual void UpdateCmd(string cmd, params System.Object[] args)
    {
    }

    /// <summary>
    /// Throws unless a subclass overrides it.
    /// </summary>
    [Fix]
    public virtual ActivityType ReadByte(ByteArray data)
    {
        throw new System.NotImplementedException("类{" + GetType() + "}必须重写该虚方法：ReadByte(ByteArray data)");
    }

    [Fix]
    /// <summary>天更新
    /// 
    /// </summary>
    public virtual void UpdateDay()
    {
    }

    [Fix]
    public virtual void UpdateRecived()
    {
        // Calling this on a type that does not override it throws.
        throw new System.NotImplementedException("未实现的虚方法：ActivityType.UpdateRecived！");
    }

    [Fix]
    public virtual ActivityTarget UpdateByte(ByteArray data)
    {
        // Throws unless overridden. The message names ReadByte, not UpdateByte.
        throw new System.NotImplementedException("类{" + GetType() + "}必须重写该虚方法：ReadByte(ByteArray data)");
    }

    [Fix]
    public override string ToString()
    {
        // Uses the raw icon path rather than the loaded Sprite, so formatting does not load the
        // asset.
        return string.Format("[ActivityType : Name = {0}, Icon = {1}", Name, icon);
    }

    /// <summary>销毁时
    /// 
    /// </summary>
    [Fix]
    public virtual void Destroy()
    {
    }
}

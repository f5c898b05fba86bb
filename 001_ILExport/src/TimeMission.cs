/*
 * Describes one timed mission from configuration together with its server-sent completion time,
 * and turns it into rewards. BytesRead sets the completion time and forwards it to the countdown
 * queue if one already exists. The queue itself is created lazily by TimeQueue. Reward amounts
 * scale with the level of the building with sid 1, and Recive shows and grants them.
 */
using System;
using System.Collections.Generic;
using Core;
using ILRuntime.Runtime;
public class TimeMission:BaseConfig<TimeMission,TimeMissionFactory>
{
    //type 类型
    readonly byte t_type;
    public byte Type{ get{ return t_type;} }

    //quality 任务品质
    readonly byte t_quality;
    public byte Quality { get { return t_quality; } }

    //name 任务名
    readonly string t_name = string.Empty;
    /// <summary>
    /// Config names are stored untranslated and looked up with a "##" prefix.
    /// </summary>
    public string Name { get { return Language.Trans("##" + t_name); } }

    //time 自动刷新时间
    readonly int t_time;
    public int Time { get { return t_time; } }

    int completedTime;

    public int CompletedTime
    {
        get { return completedTime; }
        private set { completedTime = value; }
    }

    //sliverCount 碎片数量
    readonly int t_sliverCount;
    public int SliverCount
    {
        get
        {
            int level = Player.Instance.City.GetBuildingBySid(1).Level;//建筑sid=1;//君主大殿等级
            // The curve is anchored at level 1: base*2^(0.02*level) - base*2^0.02 + base equals
            // base when level is 1. For base 100 at level 51 it gives 202.79 - 101.40 + 100 = 201
            // after truncation.
            return (int)(t_sliverCount * Math.Pow(2, 0.02 * level) - t_sliverCount * Math.Pow(2, 0.02) + t_sliverCount);
        }
    }

    //subReward 副奖励 军团声望
    readonly int t_subReward;

    public List<IDataDisplayIcon> Awards
    {
        get
        {
            Prop sliverProp = Prop.CreateEntity(65003);
            sliverProp.Count = SliverCount;
            // Only legion missions add the second prop, and its count is the fixed subReward
            // value.
            if (Type == LEGION)
            {
                Prop contributionProp = Prop.CreateEntity(65004);
                contributionProp.Count = t_subReward;
                return new List<IDataDisplayIcon>() { sliverProp, contributionProp };
            }
            return new List<IDataDisplayIcon>() { sliverProp };
        }
    }

    public bool Completed
    {
        get
        {
            // Also true when CompletedTime is 0, unlike IsCompleted.
            return ServerDateSync.Instance.ServerUTC >= CompletedTime;
        }
    }

    public TimeMission BytesRead(ByteArray data)
    {
        CompletedTime = data.ReadInt32();
        // The queue exists only after TimeQueue has been read, so only an already created queue is
        // updated here.
        if (_queue != null)
        {
            _queue.CompleteTime = CompletedTime;
        }
        return this;
    }

    public const byte DAILY = 1;
    public const byte LEGION = 2;
    public const byte VIP = 3;

    public MissionTimeQueue _queue;
    public TimeQueue TimeQueue
    {
        get 
        {
            if (_queue == null)
                _queue = new MissionTimeQueue(this);
            return _queue;
        }
    }

    /// <summary>
    /// A mission counts as done only when it has been started (nonzero time) and that time is not
    /// after the current server time.
    /// </summary>
    public bool IsCompleted { get { return CompletedTime != 0 && !(CompletedTime > ServerDateSync.Instance.ServerUTC); } }

    public override string ToString()
    {
        return string.Format("TimeMission :[ Sid = {0}, CompletedTime = {1}, Name = {2}]", Sid, CompletedTime, Name);
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    internal void Recive()
    {
        ShowAward.Show<IDataDisplayIcon>(Awards, null);
        // The silver amount is recomputed from the current building level and passed as the fourth
        // resource argument.
        Player.Instance.UpdateSource(0, 0, 0, SliverCount);
        if (Type == LEGION)
        {
            // Legion honor is applied only while the player is in a legion; otherwise the legion
            // prop is shown but not granted.
            if (Player.Instance.IsInLegion())
            {
                Player.Instance.LegionMgr.Self.SelfMemberInfo.UpdateHonor(t_subReward);
            }
        }
    }
}

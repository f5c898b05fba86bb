/*
 * Tracks a seven-day activity made of daily tasks grouped by day and chests that unlock from a
 * running point total. Init builds the dictionaries, and ReadByte then fills them from the server
 * snapshot, registers the commands pending tasks listen to and recomputes the current day.
 * HandlerCmd feeds those commands to the tasks, and Recive claims rewards. Each change recomputes
 * the inherited CanRecived flag and dispatches Common_Activity_Update. Init must run before
 * ReadByte, because the snapshot indexes the dictionaries that Init fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using UnityEngine;

public class SevenDays : ActivityType, ICmdReceiver
{
    private ushort[] targets;
    public int StartDay { get; private set; }

    public int EndDay { get; private set; }
    public int Day { get; private set; }

    private int integral;

    public readonly int TotalDay = 7;

    /// <summary>
    /// Setting the total pushes the new value to every chest, so their states follow it.
    /// </summary>
    public int Integral
    {
        get { return integral; }
        protected set
        {
            integral = value;

            UpdateIntegral();
        }
    }

    private Dictionary<ushort, SevenDaysTarget> targerDict;

    private Dictionary<int,List<SevenDaysTarget>> dayTargets;

    private Dictionary<ushort, SevenDaysIntegralTarget> integralDict;

    public List<SevenDaysIntegralTarget> IntegralTargets
    {
        get
        {
            return integralDict.Values.ToList();
        }
    }

    private List<bool> tips;

    /// <summary>
    /// 获取指定按钮下是否有任务可领取
    /// </summary>
    public bool GetTip(int index)
    {
        // Buttons are zero-based while task days start at 1, so button 0 maps to day 1.
        int day = index + 1;

        foreach (var target in targerDict.Values)
        {
            if (target.Day == day && target.State == ActivityItemState.CanRecived && target.Open)
                return true;
        }

        return false;
    }

    public bool GetIntegralTip()
    {
        foreach (var target in integralDict.Values)
        {
            if (target.State == ActivityItemState.CanRecived)
                return true;
        }
        return false;
    }
    bool GetTaskTip()
    {
        foreach (var target in targerDict.Values)
        {
            if (target.State == ActivityItemState.CanRecived
                && target.Open)
            {
                return true;
            }
        }
        return false;
    }
    //刷新红点状态
    private void RefreshTip()
    {
        CanRecived = (GetIntegralTip() || GetTaskTip());
    }
    /// <summary>
    /// 获取指定天可显示的活动任务列表
    /// </summary>
    public List<SevenDaysTarget> GetTargetsByDay(int day)
    {
        // A day with no tasks throws KeyNotFoundException. The stored list is sorted in place and
        // returned, so callers share it.
        var list = dayTargets[day];

        list.Sort((SevenDaysTarget t1, SevenDaysTarget t2) =>
            {
                // Claimable tasks are shifted down and received ones up by ushort.MaxValue. The
                // order is claimable, then pending, then received, each by sid: claimable sid 5
                // gives -65530, pending sid 3 gives 3, and received sid 1 gives 65536.
                int i1 = (int)(t1.State == ActivityItemState.Recived ? (ushort.MaxValue + t1.Sid) : (t1.State == ActivityItemState.CanRecived ? (t1.Sid - ushort.MaxValue) : t1.Sid));
                int i2 = (int)(t2.State == ActivityItemState.Recived ? (ushort.MaxValue + t2.Sid) : (t2.State == ActivityItemState.CanRecived ? (t2.Sid - ushort.MaxValue) : t2.Sid));

                return (i1 - i2);
            });
        return list;
    }

    public int[] IntegralPoints
    {
        get
        {
            // Thresholds follow the dictionary's enumeration order, which is the same order
            // IntegralTargets returns.
            int[] result = new int[integralDict.Count];
            var list = integralDict.Values.ToList();
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = list[i].TargetValue;
            }
            return result;
        }
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    public void Recive(ushort sid)
    {
        SevenDaysTarget target;
        // A sid is first tried as a daily task. Each claimed task adds one point, and the Integral
        // setter then updates the chests before the red dot is refreshed. Claiming a chest changes
        // only that chest's state.
        if (targerDict.TryGetValue(sid, out target))
        {
            target.Recive();
            Integral++;
            RefreshTip();
            CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this, target);
        }
        else
        {
            SevenDaysIntegralTarget iTarget;
            if (integralDict.TryGetValue(sid, out iTarget))
            {
                iTarget.Recive();
                RefreshTip();
                CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this, iTarget);
            }
        }
    }

    /// <summary>
    /// 初始化状态
    /// </summary>
    public override void Init()
    {
        base.Init();

        InitTargets();

    }

    private void InitTargets()
    {
        // The dictionaries are recreated on every call, so earlier targets and states are dropped.
        // With no target sids they stay empty.
        targerDict = new Dictionary<ushort, SevenDaysTarget>();

        integralDict = new Dictionary<ushort, SevenDaysIntegralTarget>();

        dayTargets = new Dictionary<int, List<SevenDaysTarget>>();

        if (targets == null)
        {
            return;
        }

        for (int i = 0; i < targets.Length; i++)
        {
            ushort sid = targets[i];
            ActivityTarget target = BaseConfig<ActivityTarget, ActivityTargetFactory>.CreateEntity(sid);
            // Chest targets are kept apart; every other target is treated as a daily task and
            // bucketed by its Day.
            if (target is SevenDaysIntegralTarget)
            {
                integralDict.Add(sid, target as SevenDaysIntegralTarget);
                continue;
            }
            var dayTarger = target as SevenDaysTarget;
            targerDict.Add(sid, dayTarger);

            if (!dayTargets.ContainsKey(dayTarger.Day))
            {
                dayTargets.Add(dayTarger.Day, new List<SevenDaysTarget>());
            }

            dayTargets[dayTarger.Day].Add(dayTarger);
        }
        tips = new List<bool>(targets.Length);
        for (int i = 0; i < tips.Count; i++)
        {
            tips.Add(false);
        }
    }

    public override void UpdateDay()
    {
        base.UpdateDay();
        // Day counts from 1 at StartDay, so StartDay 100 with server day 102 gives Day 3.
        Day = ServerDateSync.Instance.GetDays() - StartDay + 1;

        //更新活动目标
        foreach (var target in targerDict.Values)
        {
            target.UpdateDay(Day);
        }

        InitAllTasks();
    }

    private void UpdateIntegral()
    {

        foreach (var target in integralDict.Values)
        {
            target.SetState(Integral);
        }
    }

    public override ActivityType ReadByte(ByteArray data)
    {
        open = data.ReadBoolean();
        if (open)
        {
            StartDay = data.ReadInt32();
            // A zero start day falls back to the day of the player's creation time.
            if (StartDay == 0)
                StartDay = ServerDateSync.Instance.GetDaysOfSeconds(0, Player.Instance.CreateTime);
            EndDay = data.ReadInt32();

            // The total is set before received chests are marked, so the Recived state overrides
            // the state computed from the points.
            Integral = data.ReadUInt8();
            //积分累计宝箱领取
            int size1 = data.ReadUInt8();
            for (int i = 0; i < size1; i++)
            {
                // Each sid must exist in integralDict; an unknown one throws KeyNotFoundException,
                // and the same holds for task sids below.
                ushort sid = data.ReadUInt16();

                ((ActivityTarget)integralDict[sid]).SetState(ActivityItemState.Recived);
            }

            int size2 = data.ReadUInt8();
            for (int i = 0; i < size2; i++)
            {
                ushort sid = data.ReadUInt16();
                // Day still holds its value from before this read, because UpdateDay only runs
                // after the records are decoded.
                targerDict[sid].BytesRead(data, Day);
            }
            Debug.LogFormat("StartDay = {0},EndDay = {1},Integral = {2},Size1 = {3},Size2 = {4}",
                StartDay, EndDay, Integral, size1, size2);

            // Commands are registered after the states are read, since only tasks still NoRecived
            // subscribe.
            InitCmds();
            UpdateDay();
        }
        return this;
    }

    public override ActivityTarget UpdateByte(ByteArray data)
    {
        ushort targetSid = data.ReadUInt16();

        SevenDaysTarget target;

        if (targerDict.TryGetValue(targetSid, out target))
        {
            target.BytesRead(data, Day);

            // Finish takes precedence over Completed: a finished task becomes received, a
            // completed one claimable, and any other pending.
            if (!target.Finish)
            {
                target.SetState(target.Completed ? ActivityItemState.CanRecived : ActivityItemState.NoRecived);
            }
            else
            {
                target.SetState(ActivityItemState.Recived);
            }
            RefreshTip();
            return target;
        }
        else
        {
            // An unknown sid logs a warning and returns null without reading further from data.
            Debug.LogWarningFormat("不存在的活动目标sid = {0}", targetSid);
            return null;
        }
    }

    #region 任务逻辑
    private void InitCmds()
    {
        // Clearing first keeps repeated snapshots from registering commands twice. PlayerLogin is
        // always registered so tasks can be re-initialised.
        this.UnRegistAllCmd();
        this.RegistCmd("PlayerLogin");
        cmdDict = new Dictionary<string, List<SevenDaysTarget>>();

        if (targerDict != null)
        {
            foreach (var target in targerDict.Values)
            {
                target.InitTarget();

                // Tasks already claimable or received are not subscribed to any command.
                if (target.State != ActivityItemState.NoRecived)
                    continue;

                string[] cmds = target.GetCmds();
                if (cmds != null)
                {
                    foreach (var cmd in cmds)
                    {
                        if (!cmdDict.ContainsKey(cmd))
                        {
                            cmdDict.Add(cmd, new List<SevenDaysTarget>());
                        }
                        cmdDict[cmd].Add(target);
                    }
                }
            }
        }


        foreach (var cmd in cmdDict.Keys)
        {
            this.RegistCmd(cmd);
        }
    }
    /// <summary>
    /// Maps each command name to the pending tasks it can advance; InitCmds rebuilds it.
    /// </summary>
    private Dictionary<string, List<SevenDaysTarget>> cmdDict;

    public void HandlerCmd(string cmd, params object[] args)
    {

        if (cmd == "PlayerLogin")
        {
            InitAllTasks();
            return;
        }


        List<SevenDaysTarget> targets;

        if (cmdDict.TryGetValue(cmd, out targets))
        {
            foreach (var target in targets)
            {
                // A task that reports a change refreshes the red dot and triggers an asynchronous
                // update event. Tasks stay subscribed until the next InitCmds.
                if (target.UpdateEvent(cmd, args))
                {
                    RefreshTip();
                    CMDCenter.DispatchAsynCmd("Common_Activity_Update", 0, Sid, this, target);
                }
            }
        }
    }


    private void InitAllTasks()
    {
        foreach (var target in targerDict.Values)
        {
            target.InitTarget();
        }
        RefreshTip();
    }


    #endregion

    public override void Destroy()
    {
        base.Destroy();

        // Unregistering stops the command center from calling this activity after it is destroyed.
        this.UnRegistAllCmd();
    }
}

/*
 * Tracks a daily-recharge activity in which each day since account creation has its own target
 * plus one total target whose progress is the number of daily targets reached. Init builds the
 * targets from the configured sids, ReadByte loads saved progress and the activity's time window,
 * and UpdateDay, UpdatePay and Recive change state and then call UpdateState. UpdateState
 * recomputes every daily state and the total target's state from Today and the time window, and
 * sets CanRecived. Changes are broadcast through CMDCenter as "Common_Activity_Update".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;

public class DayRecharge : ActivityType
{
    public const UInt16 ActivitySid = 12;

    public readonly int duration;
    public readonly int day;
    readonly UInt16[] targets;

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    int today;
    /// <summary>
    /// One-based day index since account creation, set only by UpdateDay; the activity counts as
    /// Over once it passes day.
    /// </summary>
    public int Today
    {
        get { return this.today; }
        private set { this.today = value; }
    }


    Dictionary<UInt16, DayRechargeTarget> targetDict;

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    DayRechargeTotalTarget fiveTarget;

    public DayRechargeTotalTarget FiveTarget
    {
        get { return this.fiveTarget; }
        protected set { this.fiveTarget = value; }
    }

    public override bool Over
    {
        get
        {
            return this.Today > day;
        }
    }

    /// <summary>
    /// Builds a fresh list on each call: all daily targets plus FiveTarget, ordered by ascending
    /// Sid.
    /// </summary>
    public List<ITaskTarget> Targets
    {
        get
        {
            List<ITaskTarget> list = new List<ITaskTarget>(targets.Length + 1);
            foreach (var item in targetDict.Values)
            {
                list.Add(item);
            }
            list.Add(FiveTarget);
            list.Sort((t1, t2) =>
            {
                return t1.Sid - t2.Sid;
            });
            return list;
        }
    }

    /// <summary>
    /// Every entry in targets that is not a DayRechargeTarget is assigned to FiveTarget, so the
    /// last such entry wins. A repeated sid makes Dictionary.Add throw.
    /// </summary>
    public override void Init()
    {
        base.Init();
        targetDict = new Dictionary<ushort, DayRechargeTarget>();
        foreach (var item in targets)
        {
            var target = BaseConfig<ActivityTarget, ActivityTargetFactory>.CreateEntity(item);
            if (target is DayRechargeTarget)
            {
                var entity = target as DayRechargeTarget;
                targetDict.Add(item, entity);
            }
            else
            {
                FiveTarget = target as DayRechargeTotalTarget;
            }
        }
    }

    public void Recive(UInt16 sid)
    {
        // An sid that is neither FiveTarget's nor a key of targetDict throws KeyNotFoundException.
        ActivityTarget target = sid == FiveTarget.Sid ? FiveTarget : (ActivityTarget)targetDict[sid];
        target.Recive();
        // The general update is dispatched only when the total target has been received. The two
        // dispatches that follow always run.
        UpdateState(FiveTarget.State == ActivityItemState.Recived);
        CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this, FiveTarget);
        CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this, target);
    }

    /// <summary>
    /// Expected payload: a count, then for each entry a day byte and that day's target data; a
    /// boolean for the total target; then a count of received daily sids. Time and OverTime must be
    /// set before UpdateDay, because UpdateState compares the server time with OverTime.
    /// </summary>
    public override ActivityType ReadByte(ByteArray data)
    {
        int count = data.ReadInt8();
        for (int i = 0; i < count; i++)
        {
            int d = data.ReadUInt8();
            // Single throws if no daily target, or more than one, has this day.
            DayRechargeTarget t = targetDict.Single(m => m.Value.day == d).Value;
            t.ReadBytes(data);
        }
        FiveTarget.SetState(data.ReadBoolean() ? ActivityItemState.Recived : ActivityItemState.NoRecived);

        count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            UInt16 sid = data.ReadUInt16();
            targetDict[sid].SetState(ActivityItemState.Recived);
        }
        int now = ServerDateSync.Instance.ServerUTC;
        // Example: day 7, with GetDaysOfSeconds returning 2, gives Time = now + 4 * 86400 +
        // Time2Zero, and OverTime is one day later.
        Time = now + (day - ServerDateSync.Instance.GetDaysOfSeconds(Player.Instance.CreateTime, now) - 1) * 86400 + (int)ServerDateSync.Instance.Time2Zero;
        OverTime = Time + 86400;
        UpdateDay();
        return this;
    }

    /// <summary>
    /// count holds the daily targets that are either claimable or already received. FiveTarget gets
    /// this count along with both end checks: the Over property (Today past day) and the local over
    /// (server time past OverTime).
    /// </summary>
    void UpdateState(bool dispatcher)
    {
        int count = 0;
        CanRecived = false;
        bool over = ServerDateSync.Instance.ServerUTC > OverTime;
        foreach (var item in targetDict.Values)
        {
            item.SetState(Today, over);
            if (item.State == ActivityItemState.CanRecived)
            {
                CanRecived = true; count++;
            }
            else if (item.State == ActivityItemState.Recived)
            {
                count++;
            }
        }
        FiveTarget.SetState(count, Over, over);
        if (FiveTarget.State == ActivityItemState.CanRecived)
        {
            CanRecived = true;
        }
        if (dispatcher)
        {
            CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this);
        }
    }

    public override void UpdateDay()
    {
        // GetDaysOfSeconds plus one, so the creation day itself is day 1.
        Today = ServerDateSync.Instance.GetDaysOfSeconds(Player.Instance.CreateTime, -1) + 1;
        UpdateState(false);
    }

    /// <summary>
    /// Adds the pack's price in cents to today's target and dispatches. Payments are ignored once
    /// Over; Single throws if no target is configured for Today.
    /// </summary>
    public override void UpdatePay(UInt16 payId)
    {
        if (!Over)
        {
            int cent = Player.Instance.PayGroup.GetModelById(payId).GetCentPrice();
            targetDict.Single(t => t.Value.day == Today).Value.AddMoney(cent);
            UpdateState(true);
        }
    }
}

/*
 * Runs a task-and-points activity. Completed tasks award integral, and integral unlocks two tracks
 * of reward targets: a free track, and a track that needs the purchase identified by rechargeSid.
 * Init sorts configured targets into task and integral dictionaries, keyed by sid and, for
 * integral targets, also by threshold. ReadByte restores purchase, integral and received state.
 * Integral changes flow through the Integral setter, which recomputes both tracks and dispatches
 * "Common_Activity_Update". TypeDict groups tasks by type for display and is built lazily from
 * stageDesc.
 */
using System;
using System.Collections.Generic;
using Core;

public class EmpireTask : ActivityType
{
    public const byte ACTIVITY_SID = 3;

    protected readonly UInt16[] targets;

    protected readonly string stageDesc;

    public readonly UInt16 rechargeSid;

    protected readonly int day;

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    int startFight;
    public int StartFight
    {
        get { return this.startFight; }
        protected set { this.startFight = value; }
    }

    /// <summary>
    /// Claimable if any integral target on either track, or any task, is in CanRecived state.
    /// </summary>
    public override bool CanRecived
    {
        get
        {
            return IntegralTip || TaskTip;
        }
    }

    /// <summary>
    /// True once the server time has passed Time, which ReadByte sets.
    /// </summary>
    public override bool Over
    {
        get
        {
            return Time < ServerDateSync.Instance.ServerUTC;
        }
    }

    protected Dictionary<UInt16, EmpireTaskTarget> taskDict;
    protected Dictionary<UInt16, EmpireTaskIntegralTarget> freeDict;
    protected Dictionary<UInt16, EmpireTaskIntegralTarget> unlockDict;
    protected Dictionary<int, EmpireTaskIntegralTarget> freeIntegralDict;
    protected Dictionary<int, EmpireTaskIntegralTarget> unlockIntegralDict;

    public bool IntegralTip
    {
        get
        {
            foreach (var item in freeDict.Values)
            {
                if (item.State == ActivityItemState.CanRecived)
                {
                    return true;
                }
            }
            foreach (var item in unlockDict.Values)
            {
                if (item.State == ActivityItemState.CanRecived)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool TaskTip
    {
        get
        {
            foreach (var item in taskDict.Values)
            {
                if (item.State == ActivityItemState.CanRecived)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Like TaskTip, but limited to tasks whose TaskType matches type.
    /// </summary>
    public bool GetTip(byte type)
    {
        foreach (var item in taskDict.Values)
        {
            if (item.TaskType == type && item.State == ActivityItemState.CanRecived)
            {
                return true;
            }
        }
        return false;
    }

    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    bool buy;
    public bool Buy
    {
        get { return this.buy; }
        protected set { this.buy = value; }
    }

    /// <summary>
    /// Sums the Award of every target on one track; the default is the purchase-locked track.
    /// </summary>
    public AwardData GetAllAwards(bool free = false)
    {
        var dict = free ? freeDict : unlockDict;
        AwardData data = new AwardData();
        foreach (var item in dict.Values)
        {
            data += item.Award;
        }
        return data;
    }

    protected Dictionary<byte, Pair<string, List<EmpireTaskTarget>>> typeDict;

    /// <summary>
    /// Each read re-sorts every group so claimable tasks come first, unclaimed ones follow in Sid
    /// order, and received ones come last. The Sid is offset by 65535 downward or upward. Example:
    /// claimable sid 5 gives -65530, unclaimed sid 3 gives 3, received sid 1 gives 65536.
    /// </summary>
    public Dictionary<byte, Pair<string, List<EmpireTaskTarget>>> TypeDict
    {
        get
        {
            if (typeDict == null) typeDict = GetTypes();
            foreach (var item in typeDict.Values)
            {
                item.Value.Sort((t1, t2) =>
                {
                    int v1 = (int)(t1.State == ActivityItemState.Recived ? ((Sample)t1).Sid + 65535u : t1.State == ActivityItemState.CanRecived ? ((Sample)t1).Sid - 65535u : (uint)((Sample)t1).Sid);
                    int v2 = (int)(t2.State == ActivityItemState.Recived ? ((Sample)t2).Sid + 65535u : t2.State == ActivityItemState.CanRecived ? ((Sample)t2).Sid - 65535u : (uint)((Sample)t2).Sid);
                    return v1 - v2;
                });
            }
            return typeDict;
        }
    }

    protected int integral;
    public int Integral
    {
        get
        {
            return integral;
        }
        // Assigning runs UpdateStates and dispatches. ReadByte writes the field directly to skip
        // the dispatch, then calls UpdateStates itself.
        protected set
        {
            integral = value;
            UpdateStates();
            CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this, integral);
        }
    }

    /// <summary>
    /// Non-task targets go to unlockDict or freeDict depending on NeedBuy, and are also indexed by
    /// TargetValue. Two targets on the same track with the same TargetValue make Add throw.
    /// </summary>
    public override void Init()
    {
        base.Init();
        freeDict = new Dictionary<ushort, EmpireTaskIntegralTarget>();
        unlockDict = new Dictionary<ushort, EmpireTaskIntegralTarget>();
        taskDict = new Dictionary<UInt16, EmpireTaskTarget>();
        freeIntegralDict = new Dictionary<int, EmpireTaskIntegralTarget>();
        unlockIntegralDict = new Dictionary<int, EmpireTaskIntegralTarget>();
        foreach (var item in targets)
        {
            var target = BaseConfig<ActivityTarget, ActivityTargetFactory>.CreateEntity(item);
            if (target is EmpireTaskTarget)
            {
                taskDict.Add(item, target as EmpireTaskTarget);
            }
            else
            {
                var entity = target as EmpireTaskIntegralTarget;
                var dict = entity.NeedBuy ? unlockDict : freeDict;
                var iDict = entity.NeedBuy ? unlockIntegralDict : freeIntegralDict;
                dict.Add(item, entity);
                iDict.Add(entity.TargetValue, entity);
            }
        }
    }

    /// <summary>
    /// Goes through the Integral setter, so the integral tracks are re-evaluated before the task's
    /// own update is dispatched.
    /// </summary>
    public void ReciveTask(UInt16 sid)
    {
        var target = taskDict[sid];
        target.Recive();
        //目标数据更新不会通知任务数据更新，需手动更新
        Integral += target.Integral;
        CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this, target);
    }

    public void ReciveIntegral(UInt16 sid, bool free)
    {
        var dict = free ? freeDict : unlockDict;
        dict[sid].Recive();
        CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this, dict[sid]);
    }

    /// <summary>
    /// Only thresholds from the purchase-locked track, in ascending order.
    /// </summary>
    public List<int> GetIntegrals()
    {
        var list = new List<int>(unlockIntegralDict.Keys);
        list.Sort((v1, v2) =>
        {
            return v1 - v2;
        });
        return list;
    }

    /// <summary>
    /// Returns null when no target on the chosen track has exactly this threshold.
    /// </summary>
    public EmpireTaskIntegralTarget GetIngegralTarget(int integral, bool needBuy = true)
    {
        var dict = needBuy ? unlockIntegralDict : freeIntegralDict;
        EmpireTaskIntegralTarget target;
        dict.TryGetValue(integral, out target);
        return target;
    }

    /// <summary>
    /// stageDesc alternates type and text key. Example: "1,a,2,b" yields type 1 with
    /// Language.Trans("##a") and type 2 with Language.Trans("##b"). Every task's TaskType must
    /// appear there, or the lookup below throws.
    /// </summary>
    Dictionary<byte, Pair<string, List<EmpireTaskTarget>>> GetTypes()
    {
        Dictionary<byte, Pair<string, List<EmpireTaskTarget>>> typeDict = new Dictionary<byte, Pair<string, List<EmpireTaskTarget>>>();
        var arr = stageDesc.Split(',');
        byte[] types = new byte[arr.Length / 2];
        for (int i = 0; i < arr.Length; i += 2)
        {
            types[i / 2] = byte.Parse(arr[i]);
            typeDict.Add(types[i / 2], new Pair<string, List<EmpireTaskTarget>>(Language.Trans("##" + arr[i + 1]), new List<EmpireTaskTarget>()));
        }
        foreach (var item in taskDict.Values)
        {
            typeDict[item.TaskType].Value.Add(item);
        }
        return typeDict;
    }

    /// <summary>
    /// Each integral target derives its state from the current integral and whether the purchase
    /// was made.
    /// </summary>
    public void UpdateStates()
    {
        foreach (var item in freeDict.Values)
        {
            item.SetState(integral, Buy);
        }
        foreach (var item in unlockDict.Values)
        {
            item.SetState(integral, Buy);
        }
    }

    /// <summary>
    /// Only the configured recharge pack counts. It marks the purchase and sets each locked target
    /// to claimable when integral has reached its TargetValue, otherwise to not claimable.
    /// </summary>
    public override void UpdatePay(UInt16 payId)
    {
        if (payId == rechargeSid)
        {
            Buy = true;
            foreach (var item in unlockDict.Values)
            {
                item.SetState(integral >= item.TargetValue ? ActivityItemState.CanRecived : ActivityItemState.NoRecived);
            }
            CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this);
        }
    }

    /// <summary>
    /// Expected payload: purchase flag, integral, StartFight, received free sids, received locked
    /// sids, then task entries, each an sid followed by the task's data. Unlike DayRecharge, day is
    /// counted from server open time.
    /// </summary>
    public override ActivityType ReadByte(ByteArray data)
    {
        Buy = data.ReadBoolean();
        integral = data.ReadUInt16();
        StartFight = data.ReadInt32();
        int count = data.ReadUInt8();
        int time = ServerDateSync.Instance.ServerUTC;
        // Example: day 3 on the opening day (GetDaysOfSeconds returning 0) gives now + 2 * 86400 +
        // Time2Zero.
        Time = time + (day - ServerDateSync.Instance.GetDaysOfSeconds(Player.Instance.ServerOpenTime, time) - 1) * 86400 + (int)ServerDateSync.Instance.Time2Zero;
        OverTime = Time + 86400;
        for (int i = 0; i < count; i++)
        {
            UInt16 sid = data.ReadUInt16();
            freeDict[sid].SetState(ActivityItemState.Recived);
        }
        count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            UInt16 sid = data.ReadUInt16();
            unlockDict[sid].SetState(ActivityItemState.Recived);
        }
        count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            UInt16 sid = data.ReadUInt16();
            taskDict[sid].ReadBytes(data, StartFight);
        }
        UpdateStates();
        return this;
    }

    /// <summary>
    /// Incremental update of a single task, read with the StartFight value that ReadByte stored.
    /// </summary>
    public override ActivityTarget UpdateByte(ByteArray data)
    {
        UInt16 sid = data.ReadUInt16();
        return taskDict[sid].ReadBytes(data, StartFight);
    }

    /// <summary>
    /// Only the task targets are destroyed here; the integral targets are not.
    /// </summary>
    public override void Destroy()
    {
        base.Destroy();
        foreach (var item in taskDict.Values)
        {
            item.Destroy();
        }
    }
}

/*
 * Tracks a timed activity in which the player earns rewards by raising prosperity above the value
 * it had when the activity started. Init builds one target per configured sid and subscribes to
 * status-property updates. ReadByte sets the time window and marks the targets already claimed.
 * While the activity is not over, each update recomputes every target's state from UpPower and
 * broadcasts "Common_Activity_Update" when any state changed. Claiming a target marks it and
 * broadcasts the same update, with the claimed target attached.
 */
using Core;
using System.Collections.Generic;
using System.Linq;
using HotIL;
using UnityEngine;

public class FightPowerUp : ActivityType, ICmdReceiver
{
    public const ushort ActivitySid = 7;

    /// <summary>
    /// Target sids; Init turns each one into a FightPowerUpTarget keyed by that sid.
    /// </summary>
    private readonly ushort[] targets;
    private readonly ushort[] ranks;
    /// <summary>
    /// Day of the activity, counted from server open; ReadByte uses it to place the end time.
    /// </summary>
    private readonly int day = 7;

    private Dictionary<ushort, FightPowerUpTarget> targetDict;

    public override bool Over { get { return this.Time < ServerDateSync.Instance.ServerUTC; } }

    /// <summary>
    /// Builds a new list from the rank sids on every read, in the order of ranks.
    /// </summary>
    public List<RankAward> RankAwards
    {
        get
        {
            List<RankAward> rankAwards = new List<RankAward>();
            foreach (var item in ranks)
            {
                rankAwards.Add(BaseConfig<RankAward, RankAwardFactory>.CreateEntity<RankAward>(item));
            }

            return rankAwards;
        }
    }

    private int startPower;
    public int StartPower
    {
        get
        {
            return this.startPower;
        }
        private set
        {
            this.startPower = value;
        }
    }

    /// <summary>
    /// Gain since the start: with Prosperity 1500 and StartPower 1200 this is 300. It feeds each
    /// target's SetState.
    /// </summary>
    public int UpPower { get { return Player.Instance.Prosperity - this.StartPower; } }
    
    public override bool CanRecived
    {
        // Recomputes target states first while the activity is running, so the answer reflects
        // current prosperity. It does not broadcast.
        get
        {
            if (!Over)
            {
                UpdateState();
            }
            if (targetDict != null)
            {
                foreach (var item in targetDict.Values)
                {
                    if (item.State == ActivityItemState.CanRecived)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    public void Recive(ushort sid)
    {
        // The sid must be a key in targetDict, or the indexer throws.
        targetDict[sid].Recive();
        CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this, targetDict[sid]);
    }

    private List<FightPowerUpTarget> targetList;
    public List<FightPowerUpTarget> TargetList
    {
        // Built once on first read and reused afterwards, sorted by ascending TargetValue.
        // targetDict must already exist, so this must run after Init.
        get
        {
            if (targetList == null)
            {
                this.targetList = targetDict.Values.ToList();
                this.targetList.Sort((t1, t2) => t1.TargetValue - t2.TargetValue);
            }

            return this.targetList;
        }
    }

    public int[] Powers
    {
        get
        {
            // Returns the target values in the same ascending order as TargetList, for example
            // {1000, 5000, 20000}.
            if (this.TargetList != null)
            {
                int[] levels = new int[this.targetList.Count];
                for (int i = 0; i < levels.Length; i++)
                {
                    levels[i] = this.targetList[i].TargetValue;
                }
                return levels;
            }

            return null;
        }
    }

    public override void Init()
    {
        base.Init();
        // Subscribing here is what drives HandlerCmd; Destroy removes the subscription.
        this.RegistCmd("Player_UpdateStatusProperty", false, CmdPriority.Base);
        this.InitTargets();
    }

    private void InitTargets()
    {
        this.targetDict = new Dictionary<ushort, FightPowerUpTarget>();
        foreach (var item in this.targets)
        {
            this.targetDict.Add(item, BaseConfig<ActivityTarget, ActivityTargetFactory>.CreateEntity<FightPowerUpTarget>(item));
        }
    }

    private void UpdateState(bool dispatch = false)
    {
        var update = false;
        // The loop never stops early, so every target gets its new state; update stays true once
        // any SetState reported a change.
        foreach (var item in this.targetDict.Values)
        {
            var res = item.SetState(this.UpPower);
            if (!update) update = res;
        }

        if (dispatch && update)
        {
            CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this);
        }
    }

    public override ActivityType ReadByte(ByteArray data)
    {
        int count = data.ReadUInt8();
        int time = ServerDateSync.Instance.ServerUTC;
        // Moves the end time forward by the remaining whole days plus Time2Zero. For example, with
        // day 7 and GetDaysOfSeconds returning 2, it adds 4 × 86400 + Time2Zero.
        this.Time = time + (this.day - ServerDateSync.Instance.GetDaysOfSeconds(Player.Instance.ServerOpenTime, time) - 1) * 86400 + (int)ServerDateSync.Instance.Time2Zero;
        // The claim window stays open for one day after Time.
        this.OverTime = this.Time + 86400;
        for (int i = 0; i < count; i++)
        {
            ushort sid = data.ReadUInt16();
            FightPowerUpTarget target;
            if (this.targetDict.TryGetValue(sid, out target))
            {
                // Sids that the server reports as claimed are marked Recived without going through
                // Recive, so nothing is broadcast here.
                target.SetState(ActivityItemState.Recived);
            }
            else
            {
                Debug.LogWarningFormat("战力提升数据读取错误，错误的sid：{0}", sid);
            }
        }

        return this;
    }

    public virtual void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Player_UpdateStatusProperty")
        {
            if (!Over)
            {
                // Passes dispatch=true so listeners hear about targets that became claimable.
                this.UpdateState(true);
            }
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        this.UnRegistAllCmd();
    }
}

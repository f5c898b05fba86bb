/*
 * Runs a timed activity whose targets depend on the level of building 1. Init creates the targets.
 * ReadByte sets the time window from the player's creation time, marks the claimed targets, and
 * stores the last level sent by the server. UpdateLevel pushes a level into every target and
 * derives CanRecived from the results. Once the activity is over, the stored server level is used
 * instead of the live building level. Build-complete commands refresh the level only while the
 * activity is running.
 */
using Core;
using System.Collections.Generic;
using System.Linq;
using HotIL;
using UnityEngine;

public class LimitUpgrade : ActivityType
{
    public const ushort ActivitySid = 9;
    public readonly int day;

    private readonly ushort[] targets;
    private Dictionary<ushort, LimitUpgradeTarget> targetDict;
    /// <summary>
    /// Set only by UpdateLevel: true when at least one target is CanRecived.
    /// </summary>
    public override bool CanRecived { get; protected set; }
    public override bool Over { get { return this.Time < ServerDateSync.Instance.ServerUTC; } }
    public List<LimitUpgradeTarget> Targets
    {
        get
        {
            var targets = targetDict.Values.ToList();
            targets.Sort((t1, t2) =>
            {
                // Ranks claimable targets first, then pending ones, then claimed ones, each group
                // by ascending sid. Example: claimable sid 5 → -65530, pending 3 → 3, claimed 1 →
                // 65536, giving the order 5, 3, 1. The values are computed as int, so they cannot
                // overflow.
                int _t1 = t1.State == ActivityItemState.Recived ? t1.Sid + ushort.MaxValue : t1.State == ActivityItemState.CanRecived ? t1.Sid - ushort.MaxValue : t1.Sid;
                int _t2 = t2.State == ActivityItemState.Recived ? t2.Sid + ushort.MaxValue : t2.State == ActivityItemState.CanRecived ? t2.Sid - ushort.MaxValue : t2.Sid;
                return _t1 - _t2;
            });
            return targets;
        }
    }

    private int currentLevel = 0;

    public void UpdateLevel(int level, bool dispatcher = false)
    {
        bool update = false;
        // Reset here so it turns true only if a target is claimable after this pass.
        this.CanRecived = false;

        // True once the server time has passed the one-day claim window after Time; each target
        // receives it together with Over.
        var lastOver = ServerDateSync.Instance.ServerUTC > OverTime;
        foreach (var item in this.targetDict.Values)
        {
            var res = item.SetState(level, Over, lastOver);
            if (item.State == ActivityItemState.CanRecived) this.CanRecived = true;
            if (!update) update = res;
        }

        if (dispatcher && update)
        {
            CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this);
        }
    }

    public override void Init()
    {
        base.Init();
        this.targetDict = new Dictionary<ushort, LimitUpgradeTarget>();
        foreach (var item in this.targets)
        {   
            this.targetDict.Add(item, BaseConfig<ActivityTarget, ActivityTargetFactory>.CreateEntity<LimitUpgradeTarget>(item));
        }
    }

    public void Recive(ushort sid)
    {
        this.targetDict[sid].Recive();
        // Refreshes states after a claim, using the frozen level once the activity is over.
        this.UpdateLevel(Over ? this.currentLevel : Player.Instance.City.GetBuilding(1).Level);
        CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this, targetDict[sid]);
    }

    public override ActivityType ReadByte(ByteArray data)
    {
        int time = ServerDateSync.Instance.ServerUTC;
        // Same end-time formula as other day-based activities, but counted from Player.CreateTime.
        this.Time = time + (this.day - ServerDateSync.Instance.GetDaysOfSeconds(Player.Instance.CreateTime, time) - 1) * 86400 + (int)ServerDateSync.Instance.Time2Zero;
        this.OverTime = this.Time + 86400;
        int count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            // Each sid read must be a key of targetDict.
            var item = this.targetDict[data.ReadUInt16()];
            item.SetState(ActivityItemState.Recived);
        }

        // Marks must be applied before UpdateLevel, so SetState sees targets that are already
        // claimed.
        this.currentLevel = data.ReadInt8();
        this.UpdateLevel(Over ? this.currentLevel : Player.Instance.City.GetBuilding(1).Level);

        return this;
    }

    public override void UpdateCmd(string cmd, params object[] args)
    {
        if (!Over)
        {
            switch (cmd)
            {
                case "Building_BuildComplete":
                case "Building_BuildCompleteByCoin":
                    BuildingBuildInfo info = args[0] as BuildingBuildInfo;
                    // Reacts only when the finished building has Sid 1, then broadcasts if any
                    // target changed.
                    if (Player.Instance.City.GetBuilding(info.BuildingId).Sid == 1)
                    {
                        UpdateLevel(Player.Instance.City.GetBuilding(1).Level, true);
                    }
                    break;
            }
        }
    }
}

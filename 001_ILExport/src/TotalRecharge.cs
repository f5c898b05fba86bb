/*
 * Cumulative recharge activity: tracks the player's paid amount and a set of reward targets that
 * Init creates from the targets sid list. ReadByte computes the deadline from the player's
 * creation day and reads the amount and the claimed targets. UpdatePay and Recive later change the
 * amount or one target. Each of these paths ends in UpdateState, which recomputes every target and
 * the activity's CanRecived.
 */
using Core;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 累计充值活动
/// </summary>
public class TotalRecharge : ActivityType
{
    public const ushort ActivitySid = 11;

    /// <summary>
    /// 活动开启第几天
    /// </summary>
    public readonly int day;

    /// <summary>
    /// 玩家充值金额
    /// </summary>
    public int money;

    /// <summary>
    /// 累计充值活动的子项Sid
    /// </summary>
    private readonly ushort[] targets;
    /// <summary>
    /// 累计充值活动的子项
    /// </summary>
    private Dictionary<ushort, TotalRechargeTarget> targetDict;

    /// <summary>
    /// 活动是否过期
    /// 发放奖励的时间
    /// </summary>
    public override bool Over
    {
        get
        {
            return Time < ServerDateSync.Instance.ServerUTC;
        }
    }

    /// <summary>
    /// 累计充值活动子项(用于排序)
    /// 排序规则：
    /// CanRecived > NotStart > Recived
    /// 相同规则的，sid小靠前
    /// </summary>
    public List<TotalRechargeTarget> Targets
    {
        get
        {
            List<TotalRechargeTarget> list = targetDict.Values.ToList();
            list.Sort((t1, t2) =>
            {
                // CanRecived targets are shifted down by 0xFFFF and Recived ones up, giving
                // receivable, then others, then received, ordered by sid within each group: sids 3
                // Recived, 4 other, 5 CanRecived give keys 65538, 4, -65530 and the order 5, 4, 3.
                int sid1 = t1.Sid;
                if (t1.State == ActivityItemState.Recived)
                    sid1 += 0xFFFF;
                else if (t1.State == ActivityItemState.CanRecived)
                    sid1 -= 0xFFFF;
                int sid2 = t2.Sid;
                if (t2.State == ActivityItemState.Recived)
                    sid2 += 0xFFFF;
                else if (t2.State == ActivityItemState.CanRecived)
                    sid2 -= 0xFFFF;
                return sid1 - sid2;
            });
            return list;
        }
    }

    /// <summary>
    /// 初始化累计充值活动的子项
    /// </summary>
    public override void Init()
    {
        base.Init();
        // Must run before ReadByte, which indexes targetDict by the claimed sids.
        targetDict = new Dictionary<ushort, TotalRechargeTarget>();
        foreach (var s in targets)
        {
            targetDict.Add(s, BaseConfig<ActivityTarget, ActivityTargetFactory>.CreateEntity<TotalRechargeTarget>(s));
        }
    }

    /// <summary>
    /// 玩家领奖
    /// </summary>
    /// <param name="sid"></param>
    public void Recive(ushort sid)
    {
        targetDict[sid].Recive();
        // Recomputed without dispatch because the next line sends the update with the claimed
        // target attached.
        UpdateState(false);
        CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this, targetDict[sid]);
    }

    /// <summary>
    /// 登录刷新
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public override ActivityType ReadByte(ByteArray data)
    {
        int serverTime = ServerDateSync.Instance.ServerUTC;
        // Deadline: with day 3 and GetDaysOfSeconds returning 1, Time is now plus one day of 86400
        // seconds plus Time2Zero; OverTime, the end of the delivery window, is one day later.
        Time = serverTime + (day - ServerDateSync.Instance.GetDaysOfSeconds(Player.Instance.CreateTime, serverTime) - 1) * 86400 + (int)ServerDateSync.Instance.Time2Zero;
        OverTime = Time + 86400;
        money = data.ReadInt32();
        int count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            var sid = data.ReadUInt16();
            targetDict[sid].SetState(ActivityItemState.Recived);
        }
        UpdateState(false);
        return this;
    }

    /// <summary>
    /// 更新子项状态，同步活动状态
    /// </summary>
    /// <param name="dispatcher"></param>
    private void UpdateState(bool dispatcher)
    {
        CanRecived = false;
        // Each target gets the amount, whether the activity has ended and whether delivery has
        // ended; CanRecived becomes true if any target comes out receivable.
        bool overDeliverTime = ServerDateSync.Instance.ServerUTC > OverTime;
        foreach (var item in targetDict.Values)
        {
            item.SetState(money, Over, overDeliverTime);
            if (item.State == ActivityItemState.CanRecived)
            {
                CanRecived = true;
            }
        }
        if (dispatcher)
            CMDCenter.DispatchCmd("Common_Activity_Update", Sid, this);
    }

    public override void UpdatePay(ushort payId)
    {
        // Payments after Time are ignored; before it, the pay model's cent price is added and the
        // change is dispatched.
        if (Over == false)
        {
            money += Player.Instance.PayGroup.GetModelById(payId).GetCentPrice();
            UpdateState(true);
        }
    }
}

/*
 * Keeps the server-driven common activities keyed by sid and routes game events to them. ReadByte
 * rebuilds the set at login from a fixed number of entries, and AddActivity and UpdateByte replace
 * or patch single activities from later pushes. The Activities, GetRecharge, GetActivity and
 * CheckActivity queries all read the same dictionary. Commands registered in the constructor
 * arrive in HandlerCmd, which handles login, day change and payment itself and forwards everything
 * else to each activity's UpdateCmd. ReadByte is what creates the dictionary, so it has to run
 * before most other members.
 */
using Core;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 公共活动管理器
/// </summary>
public class CommonActivityManager : ICmdReceiver
{
    public const int LOGIN_COUNT = 6;

    private Dictionary<ushort, ActivityType> activityDict;

    /// <summary>
    /// 可访问的所有活动（用于活动列表排序）
    /// </summary>
    public List<ActivityType> Activities
    {
        get
        {
            if (activityDict == null || activityDict.Count == 0) return null;
            var activities = activityDict.Values.ToList();
            activities.Sort((activity1, activity2) =>
            {
                // Descending by priority: an activity with priority 5 comes before one with 2.
                return activity2.priority - activity1.priority;
            });
            return activities;
        }
    }

    /// <summary>
    /// 获取活动
    /// </summary>
    /// <param name="recharge">充值true/免费false</param>
    public List<ActivityType> GetRecharge(bool recharge = true)
    {
        List<ActivityType> list = new List<ActivityType>();
        foreach (var item in activityDict.Values)
        {
            if (item.Recharge == recharge) list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// 监听服务器推送的通用活动
    /// </summary>
    public void AddActivity(ushort sid, ByteArray data)
    {
        // The new activity is built and reads its bytes before any old one with the same sid is
        // destroyed and replaced.
        ActivityType activity = BaseConfig<ActivityType, ActivityTypeFactory>.CreateEntity(sid).ReadByte(data);
        if (activityDict.ContainsKey(sid))
        {
            activityDict[sid].Destroy();
            activityDict.Remove(sid);
        }
        activityDict.Add(sid, activity);
        CMDCenter.DispatchCmd("Common_Activity_Update", sid, this);
    }

    public bool CheckActivity<T>() where T : ActivityType
    {
        foreach (var item in activityDict.Values)
        {
            if (item.CanRecived && item is T) return true;
        }
        return false;
    }

    public bool CanRecived
    {
        get
        {
            foreach (var item in activityDict.Values)
            {
                if (item.CanRecived)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public CommonActivityManager()
    {
        this.RegistCmd("PlayerLogin");
        this.RegistCmd("ServerDay");
        this.RegistCmd("Pay_Complete");
        this.RegistCmd("Building_BuildComplete");
        this.RegistCmd("Building_BuildCompleteByCoin");
        this.RegistCmd("Tecnology_Complete");
        this.RegistCmd("Hero_LevelUp");
        this.RegistCmd("Player_UpdateStatusProperty");
    }

    public T GetActivity<T>(ushort sid = 0) where T : ActivityType
    {
        // A sid of 0 returns the first activity of type T in dictionary enumeration order;
        // otherwise the sid must exist and its activity must be a T, else null.
        if (sid == 0)
        {
            foreach (var item in activityDict.Values)
            {
                if (item is T) return item as T;
            }
        }
        else
        {
            ActivityType activity;
            if (activityDict.TryGetValue(sid, out activity))
            {
                if (activity is T) return activity as T;
            }
        }
        return null;
    }

    public void CheckPay(ushort payId)
    {
        // The flag at state 144 only ever moves from 0 to 1 here; after that each activity gets
        // the pay id.
        if (Player.Instance.MainState.GetState(144) == 0)
        {
            Player.Instance.MainState.SetState(144, 1);
        }
        foreach (ActivityType item in activityDict.Values)
        {
            item.UpdatePay(payId);
        }
    }

    public void ReadByte(ByteArray data)
    {
        if (activityDict != null)
        {
            foreach (ActivityType at in activityDict.Values)
            {
                at.Destroy();
            }
            activityDict.Clear();
        }
        else
            activityDict = new Dictionary<ushort, ActivityType>();
        // Exactly LOGIN_COUNT entries, each a one-byte sid followed by that activity's own
        // payload; closed activities still read their payload, which keeps the stream aligned, but
        // are not kept.
        for (var i = 0; i < LOGIN_COUNT; ++i)
        {
            ushort sid = data.ReadUInt8();
            var activity = BaseConfig<ActivityType, ActivityTypeFactory>.CreateEntity(sid).ReadByte(data);
            if (activity.Open)
            {
                activityDict.Add(sid, activity);
            }
        }
    }

    public void UpdateByte(ByteArray data)
    {
        ushort sid = data.ReadUInt8();
        Debug.Log("收到推送 ;" + sid);
        ActivityType activity;
        // An unknown sid only logs a warning and leaves the rest of the payload unread.
        if (activityDict.TryGetValue(sid, out activity))
        {
            ActivityTarget target = activity.UpdateByte(data);
            CMDCenter.DispatchCmd("Common_Activity_Update", sid, activity, target);
        }
        else
            Debug.LogWarningFormat("错误的活动sid = {0}", sid);
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "PlayerLogin")
        {
            InitDynamicActivity();
        }
        else if (cmd == "ServerDay")
        {
            // Day change: request zero time, roll the main state's day, roll each activity's day,
            // then tell listeners to refresh all activities at once.
            new RqtZeroTime().Exec();
            Player.Instance.MainState.UpdateDay();
            foreach (var item in activityDict.Values)
            {
                item.UpdateDay();
            }
            CMDCenter.DispatchCmd("Common_Activity_UpdateAll");
        }
        else if (cmd == "Pay_Complete")
        {
            CheckPay((ushort)args[0]);
        }

        else
        {
            // Building, technology, hero level-up and status commands go to every activity's
            // UpdateCmd.
            foreach (var item in activityDict.Values)
            {
                item.UpdateCmd(cmd, args);
            }
        }
    }

    private void InitDynamicActivity()
    {
        new RqtGetEmpireTask(3).Exec();
        new RqtGetBranch().Exec();
        new RqtGetPowerUp(7).Exec();
        new RqtGetLimitUpgrade(9).Exec();
        new RqtGetDayRecharge(12).Exec();
        new RqtGetTotalRecharge(11).Exec();
        new GetRechargeDiscountGoods(15).Exec();
        // First-recharge data is requested only while main state 127 is 0; the other requests go
        // out on every login.
        if (Player.Instance.MainState.GetState(127) == 0)
        {
            new RqtGetFirstRecharge(10).Exec();
        }
    }
}

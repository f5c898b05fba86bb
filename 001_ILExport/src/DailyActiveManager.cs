/*
 * Tracks daily-activity state: each activity's completion count, the player's total activity
 * points, the opened reward boxes and the next refresh time. The constructor loads the activity
 * configs and the box tables. ReadByte fills the full state from a server stream, ReceiveMessage
 * applies a single-activity update, and ResetByte reinitialises the state and stores a new refresh
 * time. Each kind of change is announced through a CMDCenter command. isHaveStaffReward compares
 * the total points with the box thresholds, and AddOpenBox records a box, adds a building-level
 * bonus and shows the award.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyActiveManager
{
    private Dictionary<ushort, DailyActive> _actives;   //活动

    /// <summary>
    /// _awardSid and _boxIntegral are parallel arrays: the box at index i needs _boxIntegral[i]
    /// points. isHaveStaffReward indexes both arrays with one counter, so _awardSid must be at
    /// least as long as _boxIntegral.
    /// </summary>
    public int[] BoxAwardSidArr { get { return _awardSid; } }       //宝箱奖励
    public int[] BoxIntegralArr { get { return _boxIntegral; } }    //需要的积分
    private int[] _awardSid;
    private int[] _boxIntegral;
    private List<ushort> _openedBoxAwardSid;          //已经打开的宝箱

    private int _totalIntegral;       //拥有的总积分

    public int TotalIntegral          //拥有的总积分
    {
        set
        {
            // The setter dispatches Staff_IntegralChange on every assignment, even when the value
            // is unchanged. InitActive writes the field directly, so a reset raises no event.
            _totalIntegral = value;
            CMDCenter.DispatchCmd(CMDDef.Staff_IntegralChange);
        }
        get { return _totalIntegral; }
    }

    private int _refreshTime;
    public int RefreshTime
    {
        get { return _refreshTime; }
        private set { _refreshTime = value; }
    }

    public int GetRemainingtime()
    {
        // Uses the same units as ServerUTC and clamps at zero. Example: refresh 1000 at time 940
        // gives 60, and at time 1100 gives 0.
        int refreshTime = RefreshTime - ServerDateSync.Instance.ServerUTC;
        refreshTime = refreshTime < 0 ? 0 : refreshTime;
        return refreshTime;
    }
    public List<ushort> GetOpenedBox()
    {
        // Returns the live list, so a caller that changes it changes the manager's state.
        return _openedBoxAwardSid;
    }
    public bool CheckOpened(ushort boxAwardSid)
    {
        return _openedBoxAwardSid.Contains(boxAwardSid);
    }

    /// <summary>
    /// 获取活动排序后的数据
    /// </summary>
    public List<DailyActive> GetDailyActives()
    {
        //完成的活动排到最后；
        List<DailyActive> list = new List<DailyActive>(_actives.Count);
        list.AddRange(_actives.Values);
        // Sorts ascending by Finished, so finished activities (Sid + 1000) go last. Subtraction is
        // safe here because the keys are small.
        list.Sort((x, y) => x.Finished - y.Finished);
        return list;
    }

    //每日活动
    public DailyActiveManager()
    {
        // The list must exist before InitActive runs, because InitActive clears it.
        _openedBoxAwardSid = new List<ushort>();
        InitActive();
    }
    //初始化活动数据
    private void InitActive()
    {
        _actives = DailyActive.CreateEntities();
        _awardSid = CommonConfig.GetConfig(CommonCfgType.STAFF_BOX).Datas;
        _boxIntegral = CommonConfig.GetConfig(CommonCfgType.STAFF_BOX_VALUE).Datas;
        _openedBoxAwardSid.Clear();
        _totalIntegral = 0;
    }
    /// <summary>
    /// 检测是否有可领取的宝箱奖励
    /// </summary>
    public bool isHaveStaffReward()
    {
        Building _cmbBuilding = Player.Instance.City.GetFuncBuilding(BuildingType.CanMouBu);
        // No box counts as claimable until this building is open. GetFuncBuilding must not return
        // null.
        if (!_cmbBuilding.IsOpen())
        {
            return false;
        }
        // Example: thresholds {20,50,100}, a total of 60 and only the first box opened. At i=1, 60
        // is at least 50 and that box is unopened, so the result is true.
        for (int i = 0; i < _boxIntegral.Length; i++)
        {
            if (_totalIntegral >= _boxIntegral[i])       //活跃积分能拿受当前活跃值    包括之前的奖励
            {
                if (!_openedBoxAwardSid.Contains((ushort)_awardSid[i]))   //没打开
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 添加打开的宝箱奖励
    /// </summary>
    public void AddOpenBox(ushort sid)
    {
        // Duplicates are not checked, and CheckOpened gives the same answer either way.
        _openedBoxAwardSid.Add(sid);

        AwardData awardData = AwardData.CreateEntity(sid);

        // The bonus is added before UnpackAward, the Staff_BoxOpened dispatch and the display, so
        // all of them receive the adjusted data.
        AddBoxRes(awardData);     //奖励加成
        awardData.UnpackAward();

        CMDCenter.DispatchCmd(CMDDef.Staff_BoxOpened, awardData);

        //打开宝箱展示奖励
        ShowAward.Show(awardData);
    }
    //打开宝箱后给资源加成
    public void AddBoxRes(AwardData data)
    {
        int marryLv = Player.Instance.City.GetFuncBuilding(BuildingType.CanMouBu).Level;      //缘结阁等级
        // Per the comments below, the entries are in the order silver, food, troops, materials.
        // Each branch is tested only when the earlier ones fail, so a four-entry array is needed
        // unless an earlier entry matches.
        int[] sids = CommonConfig.GetConfig(CommonCfgType.STAFF_BOX_RES).Datas;        //资源编号
        if (sids[0] == data.Sid)        //银币
        {
            // Example: level 3 gives 9*250 - 750 + 1000 = 2500, and level 1 gives 1000.
            int toinCount = (int)(Mathf.Pow(marryLv, 2) * 250 - 250 * marryLv + 1000); //资源的加成：结果要取整数
            data.AddResourcesByLevel(toinCount, 1, 2);
        }
        else if (sids[1] == data.Sid)       //粮食
        {
            // 0.5 is a double, so the sum is computed as a double and the cast truncates it.
            // Example: level 3 gives 4.5 - 1.5 + 5 = 8.
            int toinCount = (int)(Mathf.Pow(marryLv, 2) * 0.5f - 0.5 * marryLv + 5); //资源的加成：结果要取整数
            data.AddResourcesByLevel(toinCount, 3);
        }
        else if (sids[2] == data.Sid)       //兵源
        {
            // Example: level 2 gives 10000 - 5000 + 5000 = 10000.
            int toinCount = (int)(Mathf.Pow(marryLv, 2) * 2500 - 2500 * marryLv + 5000); //资源的加成：结果要取整数
            data.AddResourcesByLevel(toinCount, 1, 2);
        }
        else if (sids[3] == data.Sid)       //材料
        {
            // Example: level 4 gives 16 - 4 + 25 = 37.
            int toinCount = (int)(Mathf.Pow(marryLv, 2) * 1 - marryLv + 25);
            data.AddResourcesByLevel(toinCount, 3);
        }
    }

    /// <summary>
    /// 接受服务器下发
    /// </summary>
    public void ReceiveMessage(ByteArray data)
    {
        // Read order: Int16 total, UInt16 activity sid, UInt8 count. An unknown sid is ignored
        // after its bytes are consumed, and Staff_ActiveChange is dispatched either way.
        TotalIntegral = data.ReadInt16();       //总积分
        ushort activeSid = data.ReadUInt16();
        byte count = data.ReadUInt8();
        if (_actives.ContainsKey(activeSid))
        {
            _actives[activeSid].Completed = count;
        }

        CMDCenter.DispatchCmd(CMDDef.Staff_ActiveChange);
    }


    //读取字节流用于初始化
    public void ReadByte(ByteArray data)
    {
        // Stream layout: Int16 total, Int32 refresh time, UInt8 n, n Int16 box sids, UInt8 m, then
        // m pairs of (UInt16 sid, UInt8 count). Only Staff_IntegralChange is raised here, through
        // the property.
        _openedBoxAwardSid.Clear();
        TotalIntegral = data.ReadInt16();      //总积分
        RefreshTime = data.ReadInt32();         //刷新时间

        int openCount = data.ReadUInt8();       //开启宝箱数量
        for (int i = 0; i < openCount; i++)
        {
            // A value read as signed and cast back to ushort keeps its 16 bits, so sids above
            // 32767 survive.
            ushort boxSid = (ushort)data.ReadInt16();
            _openedBoxAwardSid.Add(boxSid);
        }

        int actCount = data.ReadUInt8();        //活动参加次数
        for (int i = 0; i < actCount; i++)
        {
            ushort activeSid = data.ReadUInt16();
            byte count = data.ReadUInt8();
            // Unknown sids are still read, which keeps the stream aligned for the entries that
            // follow.
            if (_actives.ContainsKey(activeSid))
            {
                _actives[activeSid].Completed = count;
            }
        }
    }

    //重置活动
    public void ResetByte(ByteArray data)
    {
        // InitActive sets the total directly, so only Staff_ActiveRefresh is dispatched, after the
        // refresh time is stored.
        InitActive();
        RefreshTime = data.ReadInt32();         //刷新时间
        CMDCenter.DispatchCmd(CMDDef.Staff_ActiveRefresh);
    }

    public void Reset()
    {
        // Leaves RefreshTime unchanged and dispatches nothing.
        InitActive();
    }
}

/*
 * Tracks the player's chain missions and timed mission pages on the client. Server data arrives
 * through ByteRead, which reads three timed pages and then the mission block, or through
 * ReadMission, UpdateMission and TimeRead on their own. Completion history lives in a bit set,
 * record, which InitMissions uses to walk each start chain past finished steps and open the first
 * unfinished one. Recive marks a mission done and opens the one after it. Game events forwarded to
 * HandlerCmd let each open mission update its progress, and changes are announced through
 * CMDCenter.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class MissionManager : ICmdReceiver
{
    private Dictionary<ushort, Mission> missionDict = new Dictionary<ushort, Mission>();//Key=sid,Value=mission
    /// <summary>
    /// Completion bit set: the key is sid / 31 and bit sid % 31 is set once that mission is
    /// received, so each int uses 31 bits and never the sign bit.
    /// </summary>
    private Dictionary<int, int> record = new Dictionary<int, int>();
    /// <summary>
    /// Timed mission pages keyed by the page's Type byte; TimeRead replaces any page of the same
    /// type.
    /// </summary>
    private Dictionary<byte, TimeMissionPage> timeMissions = new Dictionary<byte, TimeMissionPage>();
    /// <summary>
    /// Sids that head each mission chain, read from common config in the constructor and walked by
    /// InitMissions.
    /// </summary>
    private readonly int[] missionSids;

    /// <summary>
    /// Returns the first mission with a nonzero order in dictionary enumeration order. The sort
    /// below is reached only when every held mission has order 0, and null comes back when none are
    /// held.
    /// </summary>
    public Mission RecoMission
    {
        get
        {
            if (missionDict.Count > 0)
            {
                foreach(var m in missionDict.Values)
                {
                    if (m.order != 0)
                    {
                        return m;
                    }
                }
                var missions = new List<Mission>(missionDict.Values);
                missions.Sort((m1, m2) =>
                {
                    return m1.order - m2.order;
                });
                return missions[0];
            }
            return null;
        }
    }

    public List<Mission> GetMissions()
    {
        if (missionDict == null)
        {
            return null;
        }
        List<Mission> missions = new List<Mission>(missionDict.Values);
        missions.Sort((m1, m2) => 
        {
            return m1.Type - m2.Type;
        });
        return missions;
    }

    public Mission MainMission
    {
        get
        {
            if (missionDict.Count > 0)
            {
                List<Mission> missions = new List<Mission>(missionDict.Values);
                missions.Sort((m1, m2) =>
                {
                    // Ranks in four tiers, highest first: completed with an order, completed
                    // without, open with an order, open without; within a tier the higher sid
                    // wins. Example: sid 10 with order 3 and completed scores 65545, while sid 20
                    // with order 0 and completed scores 20, so sid 10 comes first. For sids from 1
                    // to 65534 the tiers don't overlap.
                    int value1 = m1.order != 0 ? m1.IsCompleted ? 65535 + m1.Sid : -65535 + m1.Sid : m1.IsCompleted ? m1.Sid : -131070 + m1.Sid;
                    int value2 = m2.order != 0 ? m2.IsCompleted ? 65535 + m2.Sid : -65535 + m2.Sid : m2.IsCompleted ? m2.Sid : -131070 + m2.Sid;
                    // value2 - value1 sorts in descending order, so missions[0] holds the top
                    // rank.
                    return value2 - value1;
                });
                return missions[0];
            }
            return null;
        }
    }

    /// <summary>
    /// True when any held mission is completed or any timed page reports something claimable.
    /// </summary>
    public bool CanRecived
    {
        get
        {
            foreach (var m in missionDict.Values)
            {
                if (m.IsCompleted)
                {
                    return true;
                }
            }
            foreach (var t in timeMissions.Values)
            {
                if (t.CanRecived)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// The pre field is used as the sid of the following mission. Dictionary.Add throws if that sid
    /// is already held. The new mission is initialised and the server is told of it before it is
    /// returned; at the end of a chain null is returned.
    /// </summary>
    public Mission NextMission(Mission mission)
    {
        if (mission.pre != 0)
        {
            var newMission = BaseConfig<Mission, MissionFactory>.CreateEntity(mission.pre);
            missionDict.Add(newMission.Sid, newMission);
            newMission.InitMission();
            new RqtGetNewMission(newMission.Sid).Exec();
            return newMission;
        }
        return null;
    }

    public MissionManager()
    {
        // InitMissions iterates these sids, so they are loaded before any mission data is read.
        missionSids = CommonConfig.GetConfig(CommonCfgType.MISSION_START_SIDS).Datas;
        InitCmd();
    }
    /// <summary>
    /// The entity is rebuilt from config and dropped from the open set, and its completion bit is
    /// set. Its follower, if any, is then opened, and MissionRecived is dispatched with both; the
    /// follower may be null.
    /// </summary>
    public void Recive(ushort missionSid)
    {
        var mission = BaseConfig<Mission, MissionFactory>.CreateEntity(missionSid);
        mission.Recive();
        if (missionDict.ContainsKey(mission.Sid))
        {
            missionDict.Remove(mission.Sid);
        }

        // Example: sid 70 gives word 2 and bit 8, since 70 = 2 * 31 + 8.
        int order = missionSid / 31;
        int value = 0;
        if (!record.ContainsKey(order))
        {
            record.Add(order, value);
        }
        else
        {
            value = record[order];
        }
        value |= (1 << missionSid % 31);
        record[order] = value;

        var nextMission = NextMission(mission);
        CMDCenter.DispatchCmd("MissionRecived", mission, nextMission);
    }
    public void InitMissions()
    {
        foreach (var sid in missionSids)
        {
            // Starts at the chain head and follows pre for as long as the current step is
            // completed.
            var mission = BaseConfig<Mission, MissionFactory>.GetConfig((ushort)sid);
            // The walk is bounded by the number of configured missions, so pre links that loop
            // back cannot make it spin forever.
            for (int j = ConfigFactory<MissionFactory>.Instance.Count, i = 0; i < j; i++)
            {
                if (mission != null)
                {
                    if (CheckCompleted(mission.Sid))
                    {
                        if (mission.pre != 0)
                        {
                            mission = BaseConfig<Mission, MissionFactory>.GetConfig(mission.pre);
                        }
                        else
                        {
                            // Every step of this chain is done, so nothing is opened for it.
                            mission = null;
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
            // Opens the first unfinished step unless ReadMission already holds it, and notifies
            // the server of each newly opened mission.
            if (mission != null && !missionDict.ContainsKey(mission.Sid))
            {
                mission = BaseConfig<Mission, MissionFactory>.CreateEntity(mission.Sid);
                missionDict.Add(mission.Sid, mission);
                mission.InitMission();
                new RqtGetNewMission(mission.Sid).Exec();
            }
        }
    }
    private bool CheckCompleted(ushort sid)
    {
        // Reads the same word and bit layout that Recive writes; a missing word means not
        // completed.
        return record.ContainsKey(sid / 31) && (record[sid / 31] & (1 << sid % 31)) != 0;
    }
    public bool GetRecived(byte type)
    {
        // Type 0 checks the held missions first. When none is completed, it still falls through to
        // a timed page of type 0 if one exists.
        if (type == 0)
        {
            foreach (var m in missionDict.Values)
            {
                if (m.IsCompleted)
                {
                    return true;
                }
            }
        }
        if (timeMissions.ContainsKey(type))
            return timeMissions[type].CanRecived;
        return false;
    }
    public Mission GetMission(byte type)
    {
        // Type 0 returns the recommended mission; any other value is looked up as a mission sid.
        if (type == 0)
            return RecoMission;
        if (missionDict == null)
            return null;
        missionDict.TryGetValue(type, out Mission mission);
        return mission;
    }
    public TimeMissionPage GetTimePage(byte type)
    {
        timeMissions.TryGetValue(type, out TimeMissionPage page);
        return page;
    }

    /// <summary>
    /// 任务信息
    /// 下发时机：1、登录 2、模块开放 3、完成任务 4、点击红点面板
    /// </summary>
    public void ReadMission(ByteArray data)
    {
        // The message replaces all mission state, so both collections start empty.
        missionDict.Clear();
        record.Clear();

        int count = data.ReadInt16();
        for (int i = 0; i < count; i++)
        {
            // Arguments are evaluated left to right, so the first int32 is the word key and the
            // second is its bits.
            record.Add(data.ReadInt32(), data.ReadInt32());
        }

        count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            ushort sid = data.ReadUInt16();
            Mission mission = BaseConfig<Mission, MissionFactory>.CreateEntity(sid);
            if (mission == null)
            {
                Debug.LogErrorFormat("不存在的任务sid = {0}", sid);
                continue;
            }
            mission.ReadByte(data, false);                                                              // 任务解析 
            // A sid repeated within the same message replaces the earlier entry instead of
            // throwing.
            if (missionDict.ContainsKey(mission.Sid))
            {
                Debug.LogWarningFormat("重复的任务：{0}", mission.Sid);
                mission.InitMission();
                missionDict[mission.Sid] = mission;
            }
            else
            {
                mission.InitMission();
                missionDict.Add(mission.Sid, mission);
            }
        }

        // Opens chain steps the message did not list, using the record just loaded.
        InitMissions();
    }

    /// <summary>
    /// 限时任务信息
    /// </summary>
    public void TimeRead(ByteArray data)
    {
        // The parsed page replaces any page of the same type, and TimeMissionRefresh is dispatched
        // with its type and the page.
        var page = new TimeMissionPage().ByteRead(data);
        if (timeMissions.ContainsKey(page.Type))
            timeMissions[page.Type] = page;
        else
            timeMissions.Add(page.Type, page);
        CMDCenter.DispatchCmd("TimeMissionRefresh", (byte)page.Type, page);
    }

    public MissionManager ByteRead(ByteArray data)
    {
        // Stream layout is three timed pages followed by the mission block; reading out of this
        // order would misparse the rest.
        timeMissions.Clear();
        for (int i = 0; i < 3; i++)
            TimeRead(data);
        ReadMission(data);
        return this;
    }

    public void UpdateMission(ByteArray data)
    {
        ushort sid = data.ReadUInt16();   // 任务ID
        // A fresh entity is built from config and filled with the update. It replaces the held one
        // only when that sid is already open; otherwise the update is logged and dropped.
        Mission mission = BaseConfig<Mission, MissionFactory>.CreateEntity(sid);
        if (mission == null)
        {
            Debug.LogErrorFormat("不存在的任务sid = {0}", sid);
            return;
        }
        mission.ReadByte(data, true);

        if (missionDict.ContainsKey(mission.Sid))
        {
            missionDict[mission.Sid] = mission;
            CMDCenter.DispatchCmd("MissionRefresh", mission);
        }
        else
        {
            Debug.LogWarning("更新任务不存在于列表中，请检查前后台是否一致！");
        }
    }

    #region CMD
    private void InitCmd()
    {
        // Each command name registered here is delivered to HandlerCmd.
        this.RegistCmd("Building_BuildComplete", false, CmdPriority.FIRST);  // 建筑升级 
        this.RegistCmd("Building_BuildCompleteByCoin", false, CmdPriority.FIRST);  // 金币加速
        this.RegistCmd("Tecnology_Complete", false, CmdPriority.FIRST);  // 科技升级
        this.RegistCmd("Player_UpdateStatusProperty", false, CmdPriority.FIRST);  // 玩家状态属性加速
        this.RegistCmd("Add_Hero", false, CmdPriority.FIRST);         // 添加英雄
        this.RegistCmd("Hero_LevelUp", false, CmdPriority.FIRST);     // 英雄升级
        this.RegistCmd("PlayerLogin", false, CmdPriority.FIRST);      // 玩家登录
        this.RegistCmd("Recruit_UnlockSoldier", false, CmdPriority.FIRST);      // 解锁士兵
        this.RegistCmd("Prop_UpdateBatch", false, CmdPriority.FIRST);      // 使用道具
        this.RegistCmd("Legion_Joined_Legion", false, CmdPriority.FIRST);      // 加入军团
        this.RegistCmd("Legion_OutLegion", false, CmdPriority.FIRST);      // 退出军团
        this.RegistCmd("BaseGain_RefreshBuffTime", false, CmdPriority.FIRST);      // 刷新BUFF
        this.RegistCmd("BaseGain_RemoveBuff", false, CmdPriority.FIRST);      // 移除BUFF
        this.RegistCmd("Tecnology_Began", false, CmdPriority.FIRST);      // 研发科技
        this.RegistCmd("Building_BuildStart", false, CmdPriority.FIRST);      // 开始升级建筑
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        // Login reinitialises every held mission. Every other command goes to each mission's
        // UpdateEvent, and MissionRefresh is dispatched for each mission that reports a change.
        if (cmd == "PlayerLogin")
        {
            // 进入游戏时需要重置所有任务状态(当前状态存在于缓存)  
            if (missionDict != null)
            {
                foreach (var m in missionDict.Values)
                {
                    m.InitMission();
                }
            }
        }
        else
        {
            if (missionDict != null)
            {
                foreach (var m in missionDict.Values)
                {
                    if (m.UpdateEvent(cmd, args))
                    {
                        CMDCenter.DispatchCmd("MissionRefresh", m);
                    }
                }
            }
        }
    }
    #endregion
}

/*
 * Keeps a player's chapter campaign state: per-battle open/finish state, star level and clear
 * count, per-chapter map data, a rank list, and an action-point pool that regenerates on a fixed
 * interval. ReadBytes must run first, because it builds mapDict and battleDict from config and
 * fills them from a server byte stream; most other members read those dictionaries. Battle and
 * SweepBattle apply results read from server packets, spend action points and unlock following
 * battles through SetOpen and GetNextBattle. Changes are announced as "ChapterUpdate" commands
 * tagged with a ChangeType, while the "ServerTime" and "ServerDay" commands drive regeneration and
 * the daily reset.
 */
using Core;
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChapterBattleManager : ICmdReceiver
{

    /// <summary>
    /// Sent as the first argument of "ChapterUpdate" so listeners can tell what changed; Difficulty
    /// also carries the new value and MapAward the map sid.
    /// </summary>
    public enum ChangeType
    {
        Difficulty = 0,
        MapAward = 1,
        EliteChange = 2,
        ActionChange = 3,
        RankChange = 4,
    }

    #region 属性

    public int ActionCount { get { return actionCount; } }
    public int ActionNextRefreshTime { get; private set; }
    public int ActionFullTime { get; private set; }
    public bool ActionIsFull { get { return actionCount >= actionMax; } }
    public int PropRecoveryMaxAction { get { return propRecoveryMaxAction; } }
    public int MaxActionCount { get { return actionMax; } }
    public int ActionRefreshTime { get; private set; }
    public int ActionPropUseTimes { get; private set; }
    public int EliteRefreshTime { get; private set; }
    public bool IsFirst { get; private set; }
    public int RankNextRefreshTime { get; private set; }
    public int MyRank { get; private set; }
    /// <summary>
    /// Hands out a copy, so callers cannot alter the stored list; null until ReadRanks has run.
    /// </summary>
    public List<ChapterBattleRank> Ranks { get { return ranks == null ? null : new List<ChapterBattleRank>(ranks); } }
    public ChapterBattleData CurrentBattle { get; private set; }
    public ChapterBattleData NextBattle { get; private set; }
    public AwardData CurrentAward { get; private set; }
    public byte CurrentStar { get; private set; }
    public bool AwardIsNoOpen { get; private set; }
    public bool Victory { get; private set; }
    /// <summary>
    /// Builds a new list sorted by ascending Sid on every read; null before ReadBytes.
    /// </summary>
    public List<ChapterMapData> MapDataList
    {
        get
        {
            if (mapDict != null)
            {
                List<ChapterMapData> list = mapDict.Values.ToList();
                list.Sort((data1, data2) =>
                {
                    return data1.Sid - data2.Sid;
                });
                return list;
            }
            return null;
        }
    }

    #endregion

    #region 数据

    int actionCount = 0;
    /// <summary>
    /// Seconds per regenerated action point (config Datas[0]); actionMax is config Datas[1].
    /// </summary>
    readonly int actionInterval = 0;
    readonly int actionMax;
    readonly int propRecoveryMaxAction;
    Dictionary<ushort, ChapterMapData> mapDict;
    Dictionary<ushort, ChapterBattleData> battleDict;
    List<ChapterBattleRank> ranks;
    #endregion

    #region 构造
    public ChapterBattleManager()
    {
        actionInterval = CommonConfig.GetConfig(CommonCfgType.CHAPTER_ACTION_CFG).Datas[0];
        actionMax = CommonConfig.GetConfig(CommonCfgType.CHAPTER_ACTION_CFG).Datas[1];
        AwardIsNoOpen = false;
        // Registers for the two commands handled in HandlerCmd.
        this.RegistCmd("ServerTime", false);
        this.RegistCmd("ServerDay", false);
    }

    #endregion

    #region 外部方法
    /// <summary>
    /// True as soon as any chapter map reports Pass.
    /// </summary>
    public bool OpenElite()
    {
        foreach (var item in mapDict.Values)
        {
            if (item.Pass)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Linear scan over all battles; difficulty 1 is the one IsElite treats as non-elite.
    /// </summary>
    public List<ChapterBattleData> GetBattlesByChapter(ushort chapter, int difficulty = 1)
    {
        List<ChapterBattleData> result = new List<ChapterBattleData>();
        foreach (var data in battleDict.Values)
        {
            if (data.Chapter == chapter && data.Difficulty == difficulty)
            {
                result.Add(data);
            }
        }
        return result;
    }

    /// <summary>
    /// Stored in local player data; an unset value of 0 reads as 1, and the setter saves and
    /// notifies only when the value actually changes.
    /// </summary>
    public int Difficulty
    {
        get
        {
            int d = LocalUserData.Instance.GetPlayerInteger("CurrentChapterDifficulty");
            return d == 0 ? 1 : d;
        }
        set
        {
            if (LocalUserData.Instance.GetPlayerInteger("CurrentChapterDifficulty") != value)
            {
                LocalUserData.Instance.SavePlayerData("CurrentChapterDifficulty", value);
                CMDCenter.DispatchAsynCmd("ChapterUpdate", 0, ChangeType.Difficulty, value);
            }
        }
    }

    /// <summary>
    /// Same 0-means-1 default as Difficulty, but setting it sends no notification.
    /// </summary>
    public ushort CurrentChapter
    {
        get
        {
            ushort d = (ushort)LocalUserData.Instance.GetPlayerInteger("CurrentChapter");
            return d == 0 ? (ushort)1 : d;
        }
        set
        {
            LocalUserData.Instance.SavePlayerData("CurrentChapter", value);
        }
    }

    /// <summary>
    /// Two-step lookup, battle sid to its Chapter to the map; null when either step misses.
    /// </summary>
    public ChapterMapData GetChapterMapByBattle(ushort sid)
    {
        ChapterBattleData battle;
        ChapterMapData map;
        if (battleDict.TryGetValue(sid, out battle) && mapDict.TryGetValue(battle.Chapter, out map))
        {
            return map;
        }
        return null;
    }

    public ChapterMapData GetChapterMapBySid(ushort sid)
    {
        ChapterMapData map;
        mapDict.TryGetValue(sid, out map);
        return map;
    }

    public ChapterMapData GetChapterMapByBattle(ChapterBattleData battle)
    {
        return GetChapterMapByBattle(battle.Sid);
    }

    #region 行动力

    /// <summary>
    /// Catches up on every interval that has elapsed. Example: interval 300, next refresh 1000,
    /// server time 1650, count 2, max 10: time 650, delta 650/300+1 = 3, count 5, next refresh
    /// 1900, full time 1900+(10-5-1)*300 = 3100.
    /// </summary>
    void RefreshAction()
    {
        if (actionCount >= actionMax) return;
        // A next-refresh time of 0 means no regeneration is pending.
        if (ServerDateSync.Instance.ServerUTC >= ActionNextRefreshTime && ActionNextRefreshTime != 0)
        {
            int time = ServerDateSync.Instance.ServerUTC - ActionNextRefreshTime;
            int delta = time / actionInterval + 1;
            actionCount += delta;
            actionCount = actionCount > actionMax ? actionMax : actionCount;
            // Once full, the timer is cleared to 0, so this method does nothing more until
            // ResetAction sets a new time.
            ActionNextRefreshTime = actionCount >= actionMax ? 0 : ActionNextRefreshTime + delta * actionInterval;
            ActionFullTime = ActionNextRefreshTime == 0 ? 0 : ActionNextRefreshTime + (actionMax - actionCount - 1) * actionInterval;
            CMDCenter.DispatchAsynCmd("ChapterUpdate", 0, ChangeType.ActionChange);
        }
    }

    #endregion

    #region 副本

    /// <summary>
    /// 打开战役
    /// </summary>
    /// <param name="battle"></param>
    public void SetOpen(ChapterBattleData battle)
    {
        // Marks at most four leading default-finished battles as Finish, walking the NextBattle
        // chain, then opens the battle reached.
        for (int i = 0; i < 4; i++)
        {
            if (battle != null && battle.IsDifaultFinish)
            {
                battle.SetState(ChapterBattleData.OpenState.Finish);
                battle = GetNextBattle(battle);
            }
            else
            {
                break;
            }
        }
        battle.SetState(ChapterBattleData.OpenState.Open);
        // After a Type 0 battle, following battles are revealed as Show; the walk continues
        // through Type 0 battles and stops after showing the first other type, the chain end, or
        // four battles.
        if (battle.Type == 0)
        {
            battle = GetNextBattle(battle);
            for (int i = 0; i < 4; i++)
            {
                if (battle == null) break;
                battle.SetState(ChapterBattleData.OpenState.Show);
                if (battle.Type == 0)
                {
                    battle = GetNextBattle(battle);
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Unknown sids are only logged.
    /// </summary>
    public void SetOpen(ushort battleSid)
    {
        ChapterBattleData data;
        if (battleDict.TryGetValue(battleSid, out data))
        {
            SetOpen(data);
        }
        else
        {
            Debug.LogWarning("错误的sid：" + battleSid);
        }
    }

    public ChapterBattleData GetBattle(ushort sid)
    {
        ChapterBattleData data;
        battleDict.TryGetValue(sid, out data);
        return data;
    }

    /// <summary>
    /// Reads config directly rather than battleDict, so it works before ReadBytes; an unknown sid
    /// gives false.
    /// </summary>
    public bool IsElite(ushort sid)
    {
        var battle = BaseConfig<ChapterBattleData, ChapterBattleDataFactory>.GetConfig(sid);
        return battle != null && battle.Difficulty != 1;
    }

    /// <summary>
    /// Wire order: int32 next refresh, uint8 own rank, uint8 entry count, then per entry uint8,
    /// UTF-8 string and uint16 in that order. Dispatched synchronously, unlike the action updates.
    /// </summary>
    public void ReadRanks(ByteArray data)
    {
        RankNextRefreshTime = data.ReadInt32();
        MyRank = data.ReadUInt8();
        int count = data.ReadUInt8();
        ranks = new List<ChapterBattleRank>(count);
        for (int i = 0; i < count; i++)
        {
            ranks.Add(new ChapterBattleRank(data.ReadUInt8(), data.ReadUTF8(), data.ReadUInt16()));
        }
        CMDCenter.DispatchCmd("ChapterUpdate", ChangeType.RankChange);
    }

    /// <summary>
    /// 重置行动力
    /// </summary>
    /// <param name="data"></param>
    public void ResetAction(ByteArray data, bool dispatcher = false)
    {
        // Wire order: int16 count, then int32 last refresh time. Example: refresh 1000, interval
        // 300, count 7, max 10: next 1300, full at 1300+(10-7-1)*300 = 1900.
        actionCount = data.ReadInt16();
        ActionRefreshTime = data.ReadInt32();
        ActionNextRefreshTime = actionCount >= actionMax ? 0 : ActionRefreshTime + actionInterval;
        ActionFullTime = ActionNextRefreshTime == 0 ? 0 : ActionNextRefreshTime + (actionMax - actionCount - 1) * actionInterval;
        // ReadBytes calls this without dispatching, so the initial load sends no action event.
        if (dispatcher)
        {
            CMDCenter.DispatchAsynCmd("ChapterUpdate", 0, ChangeType.ActionChange);
        }
    }

    public void AddAction(int count, int value)
    {
        // Adds count items of value points each, without capping at actionMax; ActionPropUseTimes
        // counts items, not points.
        actionCount += count * value;
        ActionPropUseTimes += count;
        CMDCenter.DispatchAsynCmd("ChapterUpdate", 0, ChangeType.ActionChange);
    }

    /// <summary>
    /// 重置精英战
    /// </summary>
    public void RefreshElite(ByteArray data, bool dispatcher = false)
    {
        // Wire order: uint16 prop use count, then int32 elite refresh time.
        ActionPropUseTimes = data.ReadUInt16();
        EliteRefreshTime = data.ReadInt32();
    }

    /// <summary>
    /// 扫荡
    /// </summary>
    /// <param name="data"></param>
    /// <param name="battleSid"></param>
    public void SweepBattle(ByteArray data, ushort battleSid, int times)
    {
        // A uint8 award count precedes the award records; each result gets a 1-based Index for
        // display.
        int awardLen = data.ReadUInt8();
        AwardData[] awardDatas = new AwardData[awardLen];
        SweepReultInfo[] infos = new SweepReultInfo[awardLen];
        for (int i = 0; i < awardLen; i++)
        {
            var award = new AwardData().BytesRead(data);
            awardDatas[i] = award;
            awardDatas[i].UnpackAward();
            infos[i] = new SweepReultInfo()
            {
                BattleSiad = battleSid,
                Index = i + 1,
                Award = award,
            };
        }
        var b = BaseConfig<ChapterBattleData, ChapterBattleDataFactory>.GetConfig(battleSid);
        // Cost is the configured per-battle Power times the sweep count.
        int power = b.Power * times;
        // With a full pool the local count is not reduced; a refresh request is issued instead,
        // since a full pool has no pending refresh time for RefreshAction to restart from.
        if (actionCount >= actionMax)
        {
            new RqtChapterRefreshAction().Exec();
        }
        else
        {
            actionCount -= power;
            CMDCenter.DispatchAsynCmd("ChapterUpdate", 0, ChangeType.ActionChange);
        }
        ShowAward.Show(awardDatas);
        // Elite clear counts grow by the number of sweeps.
        if (IsElite(battleSid))
        {
            if (battleDict.ContainsKey(battleSid))
            {
                battleDict[battleSid].SetTimes(battleDict[battleSid].Times + times);
                CMDCenter.DispatchAsynCmd("ChapterUpdate", 0, ChangeType.EliteChange);
            }
        }
        ChapterSweepInfoPrompt.Show(infos);
    }

    public void Battle(ByteArray data, ushort battleSid)
    {
        Debug.Log("开始战斗！");
        // EnterBattle reads the battle payload from the same stream first, so the victory flag and
        // award that follow must be read after it.
        BattleManager.Instance.EnterBattle(data, BattleManager.BattleType.ChapterBattle);
        // Indexer lookup: an unknown sid throws here.
        CurrentBattle = battleDict[battleSid];
        Victory = data.ReadBoolean();
        AwardIsNoOpen = true;
        if (actionCount >= actionMax)
        {
            new RqtChapterRefreshAction().Exec();
        }
        else
        {
            actionCount -= CurrentBattle.Power;
            CMDCenter.DispatchAsynCmd("ChapterUpdate", 0, ChangeType.ActionChange);
        }
        if (Victory)
        {
            IsFirst = false;
            CurrentAward = new AwardData().BytesRead(data);
            CurrentAward.UnpackAward();
            // Only Type 1 battles carry a uint8 star result, and a lower star never replaces a
            // higher stored one.
            if (CurrentBattle.Type == 1)
            {
                CurrentStar = data.ReadUInt8();
                if (CurrentBattle.StarLevel < CurrentStar)
                {
                    CurrentBattle.SetStarLevel(CurrentStar);
                }
            }
            if (IsElite(CurrentBattle.Sid))
            {
                CurrentBattle.SetTimes(battleDict[battleSid].Times + 1);
                CMDCenter.DispatchAsynCmd("ChapterUpdate", 0, ChangeType.EliteChange);
            }
            // Only a first clear (state Open) finishes the battle, reports it to its chapter map
            // and unlocks successors; replays of finished battles skip this.
            if (CurrentBattle.State == ChapterBattleData.OpenState.Open)
            {
                CurrentBattle.SetState(ChapterBattleData.OpenState.Finish);
                mapDict[CurrentBattle.Chapter].FinishBattle(CurrentBattle);
                if (CurrentBattle.NextBattle != 0)
                {
                    NextBattle = GetNextBattle(CurrentBattle);
                    // Skips up to four default-finished successors before handing the first
                    // remaining one to SetOpen, which skips again before opening it.
                    for (int i = 0; i < 4; i++)
                    {
                        if (NextBattle != null && NextBattle.IsDifaultFinish)
                        {
                            NextBattle.SetState(ChapterBattleData.OpenState.Finish);
                            NextBattle = GetNextBattle(NextBattle);
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (NextBattle != null)
                    {
                        SetOpen(NextBattle);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Null for a null input or when the NextBattle sid is not in battleDict.
    /// </summary>
    ChapterBattleData GetNextBattle(ChapterBattleData battle)
    {
        if (battle != null)
        {
            ChapterBattleData data;
            battleDict.TryGetValue(battle.NextBattle, out data);
            return data;
        }
        return null;
    }


    /// <summary>
    /// Clears the result state Battle set, including AwardIsNoOpen.
    /// </summary>
    public void ResetCurrent()
    {
        AwardIsNoOpen = false;
        CurrentAward = null;
        CurrentBattle = null;
        NextBattle = null;
        CurrentStar = 0;
    }

    /// <summary>
    /// Dispatched synchronously with the map sid; unknown sids are only logged.
    /// </summary>
    public void ReciveChapterAward(ushort chapterSid)
    {
        ChapterMapData map;
        if (mapDict.TryGetValue(chapterSid, out map))
        {
            map.Recive();
            CMDCenter.DispatchCmd("ChapterUpdate", ChangeType.MapAward, map.Sid);
        }
        else
        {
            Debug.LogWarningFormat("错误地图SID：{0}", chapterSid);
        }
    }

    #endregion

    #endregion

    #region 内部方法

    #region 数据转化

    /// <summary>
    /// Rebuilds both dictionaries from config, discarding earlier state, then reads in order:
    /// action block, elite block, finished battles, star levels, finished chapters, clear counts.
    /// </summary>
    public void ReadBytes(ByteArray data)
    {
        mapDict = BaseConfig<ChapterMapData, ChapterMapDataFactory>.CreateEntities();
        battleDict = BaseConfig<ChapterBattleData, ChapterBattleDataFactory>.CreateEntities();
        ResetAction(data);
        RefreshElite(data);
        int count = data.ReadUInt16(); 
        // An empty finished-battle list marks the player as first-time.
        IsFirst = count == 0;
        for (int i = 0; i < count; i++)
        {
            ushort sid = data.ReadUInt16(); 
            ChapterBattleData battle;
            if (battleDict.TryGetValue(sid, out battle))
            {
                battle.SetState(ChapterBattleData.OpenState.Finish);
            }
            else
            {
                Debug.LogWarningFormat("读取战役完成状态出错，找不到战役sid={0}", sid);
            }
        }
        // Each entry is a uint16 sid followed by a uint8 star level.
        count = data.ReadUInt16();
        for (int i = 0; i < count; i++)
        {
            ushort sid = data.ReadUInt16();
            ChapterBattleData battle;
            if (battleDict.TryGetValue(sid, out battle))
            {
                battle.SetStarLevel(data.ReadUInt8());
            }
            else
            {
                // The star byte is still consumed for an unknown sid so later fields stay aligned.
                data.ReadUInt8();
                Debug.LogWarningFormat("读取战役星级出错，找不到战役sid={0}", sid);
            }
        }
        // This list uses a uint8 count and uint8 chapter sids, unlike the uint16 battle lists.
        count = data.ReadUInt8();
        for (int i = 0; i < count; i++)
        {
            byte sid = data.ReadUInt8();
            ChapterMapData map;
            if (mapDict.TryGetValue(sid, out map))
            {
                map.SetFinish();
            }
            else
            {
                Debug.LogWarningFormat("读取通关数据错误，错误章节：{0}", sid);
            }
        }
        // Each entry is a uint16 sid followed by a uint16 clear count.
        count = data.ReadUInt16();
        for (int i = 0; i < count; i++)
        {
            ushort sid = data.ReadUInt16();
            ChapterBattleData battle;
            if (battleDict.TryGetValue(sid, out battle))
            {
                battle.SetTimes(data.ReadUInt16());
            }
            else
            {
                // Consumes the count for an unknown sid to keep the stream aligned.
                data.ReadUInt16();
                Debug.LogWarningFormat("关卡战役-战役数据错误，错误的战役：{0}", sid);
            }
        }
        // Runs after all battle and chapter state is loaded, so each map initialises from complete
        // data.
        InitMap();
    }

    void InitMap()
    {
        foreach (var m in mapDict.Values)
        {
            m.InitMap();
        }
    }
    #endregion

    #endregion

    #region ICmdReceiver 成员

    public void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            // Each server time tick gives regeneration a chance to catch up.
            RefreshAction();
        }
        else if (cmd == "ServerDay")//凌晨刷新精英战副本
        {
            // The daily reset clears prop use and the clear count of every battle, elite or not.
            ActionPropUseTimes = 0;
            foreach (var item in battleDict.Values)
            {
                item.SetTimes(0);
            }
            CMDCenter.DispatchAsynCmd("ChapterUpdate", 0, ChangeType.EliteChange);
        }
    }

    #endregion
}

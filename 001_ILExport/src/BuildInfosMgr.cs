/*
 * Tracks building upgrade queues: a main queue always, plus a sub queue while the BuildQueueAdd
 * property is positive. Entries arrive through Decode or Add. On each ServerTime command, any
 * entry whose CompleteTime has passed is removed, its building levels up, and
 * Building_BuildComplete is dispatched, followed by a completion notify request. CompleteImmediate
 * and AccelerateBuild use the same completion path early. CheckQueuedEnabled decides whether
 * another upgrade may start, and if not it opens the item window with a speed-up offer.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;

public class BuildInfosMgr : ICmdReceiver
{
    public const sbyte NUL_QUEUE = -1;
    public const sbyte MAIN_QUEUE = 0;
    public const sbyte SUB_QUEUE = 1;
   
    public const int MAX_COUNT = 2;

    protected readonly List<BuildingBuildInfo> infos;  

    public BuildInfosMgr()
    {
        infos = new List<BuildingBuildInfo>();
        // Registering here routes ServerTime ticks to HandlerCmd, and those ticks drive queue
        // completion.
        this.RegistCmd("ServerTime", false, CmdPriority.Normal);
    }

    public int MaxCount
    {
        get
        {
            // Gives 1, or 2 when the BuildQueueAdd property is above zero.
            return 1 + ((Player.Instance.Property.GetValue(StatusPropertyType.BuildQueueAdd) > 0) ? 1 : 0);
        }
    }

    public sbyte GetFreeQueue()
    {
        var maxCount = this.MaxCount;
        // With only one queue this check is skipped, so the loop below still returns SUB_QUEUE
        // once the main queue is busy. CheckQueuedEnabled then decides whether that sub queue may
        // be used.
        if (maxCount == 2 && IsFull())
        {
            return NUL_QUEUE;
        }

        foreach (var info in Infos)
        {
            if (info.QueueID == MAIN_QUEUE)
            {
                return SUB_QUEUE;
            }
        }

        return MAIN_QUEUE;
    }

    public bool IsFull()
    {
        return Infos.Count >= MaxCount;
    }

    public BuildingBuildInfo GetInfoByQueue(byte queueId)
    {
        foreach (var info in Infos)
        {
            if (info.QueueID == queueId)
                return info;
        }
        return null;
    }

    public List<BuildingBuildInfo> Infos { get { return infos; } }

    public BuildingBuildInfo Get(int id)
    {
        foreach (BuildingBuildInfo info in Infos)
        {
            if (info.Id == id)
            {
                return info;
            }
        }
        return null;
    }

    public BuildingBuildInfo GetFastCompleteQueue()
    {
        BuildingBuildInfo info = null;
        foreach (BuildingBuildInfo i in Infos)
        {
            // Keeps the entry with the earliest CompleteTime. On a tie the first entry found wins,
            // and an empty list gives null.
            if (info == null || i.CompleteTime < info.CompleteTime)
            {
                info = i;
            }
        }
        return info;
    }

    public BuildingBuildInfo GetByBuildingId(ushort bildingId)
    {
        foreach (BuildingBuildInfo buildInfo in infos)
        {
            if (buildInfo.BuildingId == bildingId)
            {
                return buildInfo;
            }
        }
        return null;
    }

    public void Add(BuildingBuildInfo info)
    {
        // Such entries are never added to Infos, so no Building_BuildStart is sent for them.
        if (info.GetRemainingtime() <= 1)
        {
            // 服务器不下发 瞬间建造
            DispatchCompleteCMD(info);
            return;
        }

        Infos.Add(info);
        CMDCenter.DispatchCmd("Building_BuildStart", info);
    }

    public void Remove(BuildingBuildInfo info)
    {
        Infos.Remove(info);
    }

    public void CompleteImmediate(ushort buildingId)
    {
        BuildingBuildInfo tmpInfo = GetByBuildingId(buildingId);
        // The building must have a queued entry. CompleteTime is set to now before removal, so
        // listeners of the complete command see a finished entry.
        tmpInfo.CompleteTime = ServerDateSync.Instance.ServerUTC;
        Remove(tmpInfo);
        DispatchCompleteCMD(tmpInfo);

        //提示  "##1620" = {"{0}#已经立即完成了！！","Building Completed...{0}Level {1}"};
        var building = Player.Instance.City.GetBuilding(tmpInfo.BuildingId);
        TipsCoontrol.Show(Language.Trans("##1620", building.Name, building.Level), ColorCC.GREEN);
    }

    public void Clear()
    {
        infos.Clear();
    }

    public int Count { get { return infos.Count; } }

    public void AccelerateBuild(ByteArray data, ushort buildingId)
    {
        BuildingBuildInfo info = GetByBuildingId(buildingId);
        // The packet holds the new completion time and then a flag. When the flag is set, the
        // entry completes now, whatever time was just read.
        info.CompleteTime = data.ReadInt32();
        bool isComplete = data.ReadBoolean();
        if (isComplete)
        {
            info.CompleteTime = ServerDateSync.Instance.ServerUTC;
            Remove(info);
            DispatchCompleteCMD(info);
        }
    }

    public void Decode(ByteArray data)
    {
        // Replaces the whole list. The count is one unsigned byte, so there are at most 255
        // entries.
        infos.Clear();
        int num = data.ReadUInt8();
        for (int i = 0; i < num; i++)
        {
            infos.Add(new BuildingBuildInfo(0).InitBytesRead(data));
        }
    }

    public void Reset()
    {
        infos.Clear();
    }

    /// <summary>
    /// 检查队列是否全满
    /// </summary>
    /// <param name="buildingData"></param>
    /// <returns></returns>
    public bool CheckQueuedEnabled(Building buildingData)
    {
        sbyte freeQueue = Player.Instance.City.buildInfoMgr.GetFreeQueue();

        // Anything other than a free main queue needs the build-queue buff to outlast the upgrade,
        // or else enough speed-up items.
        if (freeQueue == MAIN_QUEUE)
        {
            return true;
        }
        BaseGain baseGain = Player.Instance.BaseGainMgr.GetBaseGain(BaseGain.SID_BUILDQUEUE_BUFF);
        int matchBuildTime = baseGain == null ? 0 : baseGain.GetRemainingtime();
        int needBuildTime = buildingData.GetLevelUpTime();

        if (matchBuildTime > needBuildTime)
        {
            return true;
        }

        int gapBuildTime = needBuildTime - matchBuildTime;
        Prop buildProp = Player.Instance.PropMgr.GetProp(2237); // 速建令加速道具
        // propTime is the total number of seconds that all held items of this prop can cover.
        int propTime = buildProp.Count * buildProp.value;

        if (propTime > gapBuildTime) // 加速道具
        {
            // Rounding up gives the fewest items that cover the gap. For example, a gap of 100
            // with value 60 gives ceil(1.67), which is 2.
            int needPropCount = Mathf.CeilToInt(((float)gapBuildTime) / ((float)buildProp.value));
            UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, (byte)0, buildProp, needPropCount, Language.Trans("##1206", needPropCount, buildProp.Name));
        }
        else
        {
            // Coins cover the gap left after items, divided by the item value and rounded up. For
            // example, a gap of 100 with items covering 60 and a value of 30 gives ceil(40 / 30) =
            // 2.
            int needBuildCoin = Mathf.CeilToInt(((float)(gapBuildTime - propTime)) / ((float)buildProp.value)); // 钻石
            string firstLine = "";
            // Window mode 1 is shown when no items are held, and mode 2 when some are held but too
            // few.
            if (buildProp.Count == 0)
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, (byte)1, buildProp, needBuildCoin, firstLine = Language.Trans("##1208", needBuildCoin, buildProp.Name));
            }
            else
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, (byte)2, buildProp, needBuildCoin, firstLine = Language.Trans("##1207", buildProp.Count, buildProp.Name, needBuildCoin));
            }
        }

        // Every path that opens the window returns false.
        return false;
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        int count = infos.Count;
        if (count > 0 && cmd == "ServerTime")
        {
            int serverTime = ServerDateSync.Instance.ServerUTC;
            // Walking backwards keeps the remaining indexes valid while RemoveAt drops finished
            // entries.
            for (int i = count - 1; i >= 0; i--)
            {
                BuildingBuildInfo info = Infos[i];
                // The test is strictly greater, so an entry completes on the first tick after its
                // CompleteTime, not on that second itself.
                if (serverTime > info.CompleteTime)
                {
                    infos.RemoveAt(i);
                    DispatchCompleteCMD(info);
					// One notify request is sent for each completed entry.
					new RqtBuildingCompleteNotify().Exec();
                }
            }
        }
    }

    /// <summary>
    /// Shared completion step. The building levels up before Building_BuildComplete is dispatched,
    /// so listeners see the new level. Callers remove the entry first, except Add, which never
    /// inserted it.
    /// </summary>
    void DispatchCompleteCMD(BuildingBuildInfo info)
    {
        Building building = Player.Instance.City.GetBuilding(info.BuildingId);
        building.LevelUP();
        CMDCenter.DispatchCmd("Building_BuildComplete", info);

    }
}

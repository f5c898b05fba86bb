/*
 * Tracks technologies being upgraded in a list of at most two slots. BytesRead replaces the list
 * from server data. Add and Remove raise "Tecnology_Began" and "Tecnology_Complete". On each
 * "ServerTime" command, HandlerCmd removes entries whose CompleteTime has passed, levels the
 * technology up, raises completion and sends RqtTechnologyCompleteNotify. MaxCount gives a second
 * slot only while the player's TechQueueAdd total is positive. CheckQueuedEnabled uses
 * GetFreeQueue to decide whether an upgrade can start or whether to open a prop window instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;

public class TechnologyUpgradingManager : ICmdReceiver
{
    /// <summary>
    /// Slot IDs returned by GetFreeQueue. NUL_QUEUE means no slot is available.
    /// </summary>
    public const sbyte NUL_QUEUE = -1;
    public const sbyte MAIN_QUEUE = 0;
    public const sbyte SUB_QUEUE = 1;
    public const int MAX_COUNT = 2;

    private List<TechnologyUpgradingInfo> m_queue;

    public TechnologyUpgradingManager()
    {
        m_queue = new List<TechnologyUpgradingInfo>();
        // Subscribes to "ServerTime" so that HandlerCmd can poll for completion.
        this.RegistCmd("ServerTime");
    }

    public int MaxCount
    {
        get
        {
            // For example, a TechQueueAdd total of 1 gives 2 slots, and 0 gives 1.
            return 1 + (Player.Instance.Property.GetValue(StatusPropertyType.TechQueueAdd) > 0 ? 1 : 0);
        }
    }

    public bool IsFull()
    {
        return m_queue.Count >= MaxCount;
    }

    public sbyte GetFreeQueue()
    {
        int maxCount = MaxCount;
        // No slot is reported only when two slots exist and both are used. With MaxCount 1 and the
        // main slot taken, this returns SUB_QUEUE, so callers treat any non-zero result as not
        // free.
        if (maxCount == MAX_COUNT && IsFull())
        {
            return NUL_QUEUE;
        }
        foreach (TechnologyUpgradingInfo info in m_queue)
        {
            if (info.QueueID == MAIN_QUEUE)
            {
                return SUB_QUEUE;
            }
        }
        return MAIN_QUEUE;
    }
    public int GetCount()
    {
        return m_queue.Count;
    }

    public List<TechnologyUpgradingInfo> GetQueue()
    {
        // Returns a copy, so removals do not disturb a caller's iteration.
        return new List<TechnologyUpgradingInfo>(m_queue.ToArray());
    }

    public TechnologyUpgradingInfo GetFastCompleteQueue()
    {
        TechnologyUpgradingInfo info = null;
        for (int i = 0; i < m_queue.Count; i++)
        {
            // Finds the earliest CompleteTime, keeping the first entry on ties. Returns null when
            // the list is empty.
            if (info == null || m_queue[i].CompleteTime < info.CompleteTime)
            {
                info = m_queue[i];
            }
        }
        return info;
    }

    public TechnologyUpgradingInfo Get(int queueID)
    {
        foreach (TechnologyUpgradingInfo info in m_queue)
        {
            // Compares against Id, not QueueID.
            if (info.Id == queueID)
            {
                return info;
            }
        }
        return null;
    }
    public TechnologyUpgradingInfo GetInfo(ushort tecSid)
    {
        for (int i = 0; i < m_queue.Count; i++)
        {
            if (m_queue[i].TechnologySid == tecSid)
            {
                return m_queue[i];
            }
        }
        return null;
    }
    public void AccelerateTec(ByteArray data, ushort tecSid)
    {
        // tecSid must be in the queue, because GetInfo returns null otherwise. The data holds an
        // Int32 completion time followed by a Boolean done flag.
        TechnologyUpgradingInfo queue = GetInfo(tecSid);
        queue.CompleteTime = data.ReadInt32();
        bool isend = data.ReadBoolean();
        if (isend)
        {
            queue.CompleteTime = ServerDateSync.Instance.ServerUTC;//修复前段修复时间的问题
            // When done, the entry is removed through Remove, which levels the technology up and
            // raises completion.
            Remove(queue.Id);
        }
    }

    public void Add(TechnologyUpgradingInfo info)
    {
        // No capacity check is made here. Callers check GetFreeQueue or IsFull first.
        m_queue.Add(info);
        CMDCenter.DispatchCmd("Tecnology_Began", info);
    }

    public void Remove(int id, bool isCancel = false)
    {
        for (int i = 0; i < m_queue.Count; i++)
        {
            if (m_queue[i].Id == id)
            {
                TechnologyUpgradingInfo info = m_queue[i];
                m_queue.RemoveAt(i);
                // A cancel skips the level-up but still raises "Tecnology_Complete". Only the
                // first matching Id is removed, and an unknown Id does nothing.
                if (!isCancel)
                {
                    Player.Instance.TecMgr.LevelUPTechnology(info.TechnologySid);
                }
                CMDCenter.DispatchCmd("Tecnology_Complete", info);
                return;
            }
        }
    }

    /// <summary>
    /// 检查并提示排队是否足够
    /// </summary>
    /// <param name="technology"></param>
    /// <returns>true:队列可用 ；false：队列不足，已弹出提示</returns>
    public bool CheckQueuedEnabled(Technology technology)
    {
        sbyte type = Player.Instance.TecMgr.UpgradingMgr.GetFreeQueue();
        // 0 is MAIN_QUEUE. Any other result, including SUB_QUEUE, goes to the prompt path.
        if (type == 0)//免费队列
        {
            return true;
        }
        else//免费队列不足
        {
            BaseGain baseGain = Player.Instance.BaseGainMgr.GetBaseGain(3);
            // A missing gain counts as 0 seconds remaining.
            int now = baseGain == null ? 0 : baseGain.GetRemainingtime();
            int nextCompleteT = technology.GetLevelUpTime(); ;

            if (now > nextCompleteT)//免费足够，并且前方队列执行后可以占用免费队列
            {
                return true;
            }
            // The shortfall: a level-up time of 5000 with 2000 remaining gives 3000.
            int diff = nextCompleteT - now;
            Prop pr;
            // Uses prop 2231 when any is held, otherwise prop 2236.
            if (Player.Instance.PropMgr.GetProp(2231).Count == 0)
            {
                pr = Player.Instance.PropMgr.GetProp(2236);
            }
            else
            {
                pr = Player.Instance.PropMgr.GetProp(2231);
            }
            // For example, 2 items worth 3600 each give 7200.
            int hasTime = pr.Count * pr.value;//加速道具时间
            if (hasTime > diff)//时间加速道具足够
            {
                // Rounds up to whole items, e.g.
                // diff 3600 with value 3600 gives 1.
                int needC = Mathf.CeilToInt((float)diff / (float)pr.value);
                UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, PropUsingWindow.Use, pr, needC,
                    Language.Trans("##1251", needC, pr.Name));
            }
            else//使用时间加速道具及剩余金币弹出框
            {
                // Items to buy after every held one is used: a diff of 9000, hasTime 7200 and
                // value 3600 give ceil(1800/3600) = 1.
                int needC = Mathf.CeilToInt((float)(diff - hasTime) / (float)pr.value);
                string desc = "";
                if (pr.Count == 0)//没有时间加速道具
                {
                    UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow,
                      PropUsingWindow.BuyAndUse, pr, needC, desc = Language.Trans("##1253", needC, pr.Name));
                }
                else
                {
                    if (pr.Sid == 2231)//当前为小时加速，全由小时加速道具替代
                    {
                        // For this prop, the count is recomputed over the whole diff rather than
                        // the remainder.
                        needC = Mathf.CeilToInt((float)diff / (float)pr.value);
                        UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, PropUsingWindow.Use, pr, needC,
                            Language.Trans("##1251", pr.Count, pr.Name));
                    }
                    else
                    {
                        UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow,
                       PropUsingWindow.BuyAndUse_UseAllProp, pr, needC,
                       desc = Language.Trans("##1252", pr.Count, pr.Name, needC));
                    }
                }
            }
            // Every prompt path returns false. The window is only opened here.
            return false;
        }
    }

    public void BytesRead(ByteArray data)
    {
        // The count is a single byte, so there are at most 255 entries. Clearing first makes the
        // read replace the list rather than append to it.
        int len = data.ReadUInt8();

        TechnologyUpgradingInfo info = null;
        this.m_queue.Clear();
        for (int i = 0; i < len; i++)
        {
            info = new TechnologyUpgradingInfo(0).InitBytesRead(data);
            m_queue.Add(info);
        }
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        int count = m_queue.Count;
        if (count > 0 && cmd == "ServerTime")
        {
            int now = ServerDateSync.Instance.ServerUTC;
            // Walks backwards so that RemoveAt does not skip entries. An entry completes only once
            // now is strictly past CompleteTime.
            for (int i = count - 1; i >= 0; --i)
            {
                if (now > m_queue[i].CompleteTime)
                {
                    TechnologyUpgradingInfo info = m_queue[i];
                    m_queue.RemoveAt(i);
                    Player.Instance.TecMgr.LevelUPTechnology(info.TechnologySid);
                    CMDCenter.DispatchCmd("Tecnology_Complete", info);
                    // One notify request is sent for each completed entry.
                    new RqtTechnologyCompleteNotify().Exec();
                }
            }
        }
    }
}

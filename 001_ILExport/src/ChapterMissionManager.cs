/*
 * Keeps the player's chapter mission progress: finished mission Sids packed into 31-bit masks in
 * record, plus the one mission currently accepted. Server data arrives through three paths:
 * BytesRead for the full state, AccpetedMissionBytesRead for a newly accepted mission, and
 * MissionConditionUpdate for a single condition. CompleteMission moves the current mission into
 * record and clears it. Accepting a mission dispatches the Chpater_MissionUpdate command.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
public class ChapterMissionManager
{
    ChapterMission m_currentMission = null;

    /// <summary>
    /// Maps sid / 31 to a bitmask in which bit sid % 31 marks a completed mission. Only bits 0 to
    /// 30 are used, so the int's sign bit stays clear.
    /// </summary>
    Dictionary<int, int> record = new Dictionary<int, int>();

    /// <summary>
    /// 获取当前任务
    /// </summary>
    public ChapterMission CurrentMission
    {
        get { return m_currentMission; }
    }

    /// <summary>
    /// 获取当前帷幄地图
    /// </summary>
    public ChapterMap GetCurrentMap()
    {
        if (m_currentMission != null)
        {
            return ChapterMap.CreateEntity(m_currentMission.chapter);
        }
        // With no current mission, map 1 is returned.
        return ChapterMap.CreateEntity(1);
    }

    /// <summary>
    /// 获取已完成的任务
    /// </summary>
    public List<ChapterMission> GetCompleteMissions()
    {
        List<ChapterMission> missions = new List<ChapterMission>();

        foreach (var item in record)
        {
            // Reverses the packing in CompleteMission: key 2 with bit 3 set gives 2 * 31 + 3 = 65.
            ushort sid = (ushort)(item.Key * 31);
            for (int i = 0; i < 31; i++)
            {
                if ((item.Value & 1 << i) != 0)
                {
                    missions.Add(ChapterMission.CreateEntity((ushort)(sid + i)));
                }
            }
        }

        // Sorted by Sid descending, highest Sid first.
        missions.Sort((a, b) => { return b.Sid - a.Sid; });

        return missions;
    }

    /// <summary>
    /// 完成帷幄任务
    /// </summary>
    public void CompleteMission()
    {
        // Needs a current mission. Sid 65 gives key 2 and bit 65 % 31 = 3, so that key's mask
        // gains 8.
        int sid = m_currentMission.Sid;
        int key = (sid / 31);

        int value = 0;
        if (!record.ContainsKey(key))
        {
            record.Add(key, value);
        }
        else
        {
            value = record[key];
        }

        value = value | 1 << (sid % 31);

        record[key] = value;
        // Cleared after recording, so CurrentMission stays null until the next mission is
        // accepted.
        m_currentMission = null;
    }

    /// <summary>
    /// 接受任务
    /// </summary>
    public ChapterMission AccpetedMission(ushort sid)
    {
        m_currentMission = ChapterMission.CreateEntity(sid);
        CMDCenter.DispatchAsynCmd("Chpater_MissionUpdate", 0f);
        return m_currentMission;
    }

    /// <summary>
    /// 接受任务
    /// </summary>
    public void AccpetedMissionBytesRead(ByteArray data)
    {
        ushort sid = data.ReadUInt16();
        if (sid != 0)
        {
            AccpetedMission(sid);
            m_currentMission.BytesRead(data);
        }
        // Dispatched even when sid is 0 and no mission was accepted.
        CMDCenter.DispatchAsynCmd("Chpater_MissionUpdate", 0f);
    }

    /// <summary>
    /// 任务策略更新
    /// </summary>
    public void MissionConditionUpdate(ByteArray data)
    {
        ushort sid = data.ReadUInt16();
        ChapterMissionCondition condition = m_currentMission.GetCondition(sid);

        // A Sid with no matching condition is ignored.
        if (condition != null)
        {
            condition.BytesRead(data);
        }
    }

    /// <summary>
    /// 读取服务器数据
    /// </summary>
    public void BytesRead(ByteArray data)
    {
        // Replaces the whole record. The data is a ushort count of int32 key and mask pairs, then
        // the current mission Sid and, when that is non-zero, its condition data. A zero Sid
        // leaves m_currentMission as it was.
        record.Clear();
        int count = (int)data.ReadUInt16();
        for (int i = 0; i < count; i++)
        {
            record.Add(data.ReadInt32(), data.ReadInt32());
        }

        ushort sid = data.ReadUInt16();
        Debug.LogFormat("当前剧情任务 sid ：{0}", sid);
        if (sid != 0)
        {
            m_currentMission = ChapterMission.CreateEntity(sid).BytesRead(data);
        }
    }
}

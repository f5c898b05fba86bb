/*
 * Holds one page of timed missions of a single type: a refresh deadline, at most one running
 * mission and any number of waiting ones, all keyed by sid. ByteRead rebuilds the page from the
 * server. The running mission is found by scanning for a nonzero completion time. StartTimeMission
 * and RecivedTimeMission update entries and broadcast "TimeMissionRefresh" so views can redraw.
 */
using System;
using System.Collections.Generic;
using ILRuntime.Runtime;
using Core;

public class TimeMissionPage
{
    byte type;

    public byte Type { get { return type; } private set { type = value; } }

    int refreshTime;
    public int RefreshTime { get { return refreshTime; } private set { refreshTime = value; } }

    //最大时间
    public const int MaxTime = 60;

    Dictionary<ushort, TimeMission> missions = new Dictionary<ushort, TimeMission>();

    public ushort currentId
    {
        get
        {
            // Returns the sid of the first mission in enumeration order that has a completion time
            // set, or 0 when none is running; callers treat 0 as no mission.
            ushort current = 0;
            foreach (var item in missions.Values)
            {
                if (item.CompletedTime > 0)
                {
                    current = ((Sample)item).Sid;
                    break;
                }
            }
            return current;
        }
    }

    public bool CanRecived
    {
        get
        {
            ushort current = currentId;
            // The nonzero check keeps the indexer from being reached with sid 0 when nothing is
            // running.
            if (current!=0 && missions[current].IsCompleted)
                return true;
            return false;
        }
    }

    public void StartTimeMission(ushort sid, ByteArray data)
    {
        TimeMission mission;
        if (missions.TryGetValue(sid, out mission))
        {
            // Unknown sids are ignored and their data is not read, so the buffer position stays
            // where it was.
            mission.BytesRead(data);

            CMDCenter.DispatchCmd("TimeMissionRefresh", new object[] { mission.Type, this });
        }
    }

    public bool CanRefresh
    {
        get
        {
            // True once the refresh deadline is strictly in the past.
            return RefreshTime - ServerDateSync.Instance.ServerUTC < 0;
        }
    }

    public List<TimeMission> Missions
    {
        get 
        { 
            return new List<TimeMission>(missions.Values); 
        }
    }
    public TimeMission CurrentMission { get { return currentId == 0 ? null : missions[currentId]; } }

    public void SetFirst(ushort sid)
    {
        TimeMission mis;

        // Builds a new dictionary with sid inserted first and the rest after it, then swaps it in;
        // an unknown sid leaves the page unchanged.
        if (missions.TryGetValue(sid, out mis))
        {
            Dictionary<ushort, TimeMission> nMis = new Dictionary<ushort, TimeMission>();
            nMis.Add(sid, mis);
            missions.Remove(sid);

            foreach (var item in missions)
            {
                nMis.Add(item.Key, item.Value);
            }

            missions = nMis;
        }
    }

    public void RecivedTimeMission(ushort sid)
    {
        TimeMission mis;

        if (missions.TryGetValue(sid, out mis))
        {
            mis.Recive();
            // The mission is removed after its reward is granted, and the event carries this
            // page's Type rather than the mission's.
            missions.Remove(sid);
            CMDCenter.DispatchCmd("TimeMissionRefresh", new object[] { Type, this });
        }
    }

    public void RecivedTimeMission()
    {
        // With no running mission this passes 0, which matches no entry unless a mission has sid
        // 0, so nothing happens.
        RecivedTimeMission(currentId);
    }

    public TimeQueue GetQueue()
    {
        if (currentId != 0)
            return missions[currentId].TimeQueue;
        return null;
    }

    public TimeMissionPage ByteRead(ByteArray data)
    {
        // The page is cleared first, so mission objects from an earlier read are dropped.
        missions.Clear();

        // Type and the waiting count are both read as signed bytes.
        Type = (byte)data.ReadInt8();
        RefreshTime = data.ReadInt32();
        // A flag marks an optional running mission, which is read with its completion time. The
        // waiting missions that follow carry only a sid, and a repeated sid makes Add throw.
        if (data.ReadBoolean())
        {
            ushort sid = data.ReadUInt16();
            missions.Add(sid, TimeMission.CreateEntity(sid).BytesRead(data));
        }
        int count = data.ReadInt8();
        for (int i = 0; i < count; i++)
        {
            ushort sid = data.ReadUInt16();
            missions.Add(sid, TimeMission.CreateEntity(sid));
        }

        return this;
    }

    internal void RemoveMission(ushort sid)
    {
        missions.Remove(sid);
    }
}

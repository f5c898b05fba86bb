/*
 * Keeps a running server clock as a lazily created singleton. SetServerDateTime seeds the clock
 * from a server UTC value, a zone and the server's current hour, then starts a 0.3 s timer through
 * LaunchSync. Each tick advances ServerUTC by the elapsed local seconds and dispatches
 * "ServerTime". It asks the server again every five minutes or when the local clock jumps, and
 * dispatches "ServerDay" once the tracked next-midnight second is reached.
 */
using System;
using UnityEngine;
using Core;

public class ServerDateSync
{
    private const int SYNC_INTERVAL = 5 * 60;

    #region static instance
    private static ServerDateSync sInstance = null;
    public static ServerDateSync Instance {
        get {
            if (sInstance == null)
            {
                sInstance = new ServerDateSync();
            }
            return sInstance;
        }
    }
    #endregion

    public int ServerUTC { private set; get; }
    private long nextDaySecond = 0;
    private int loopTimeID = 0;
    private int timeStamp;
    private int nextSyncStamp;
    public long Time2Zero {
        get { return nextDaySecond - ServerUTC; }
    }
    public int Today { get; private set; }

    private int serverZone;
    private bool serverIsDst;
    public DateTime ServerDateTime { get { return UTCUtils.GetStandardUTCDateTime(ServerUTC, serverZone, serverIsDst); } }
    public DateTime Convert2ServerDataTime(int serverUTC)
    {
        return UTCUtils.GetStandardUTCDateTime(serverUTC, serverZone, serverIsDst);
    }

    public int ServerHour { get { return ServerDateTime.Hour; } }
    public int ServerDayOfYear { get { return ServerDateTime.DayOfYear; } }
    public int ServerYear { get { return ServerDateTime.Year; } }
    /// <summary>
    /// For dates in the same year, this returns the difference in day-of-year. Otherwise it moves
    /// time1 back to its midnight and counts whole days, so the result is a count of calendar days
    /// either way.
    /// </summary>
    public int GetDaysOfSeconds(int second1, int second2 = -1)
    {
        DateTime time1 = Convert2ServerDataTime(second1);
        DateTime time2 = Convert2ServerDataTime(second2 < 0 ? ServerUTC : second2);
        if (time1.Year == time2.Year)
        {
            return time2.DayOfYear - time1.DayOfYear;
        }
        else {
            int sec = time1.Hour * 60 * 60 + time1.Minute * 60 + time1.Second;
            time1 = time1.AddSeconds(-sec);
            return (time2 - time1).Days;
        }
    }
    public int GetDays()
    {
        return GetDaysOfSeconds(0, -1);
    }
    /// <summary>
    /// Returns the seconds from now, in server time, to the given hour:min:sec. A target hour
    /// earlier than the current hour rolls over to tomorrow. Example: at 22:30:00 the default 24
    /// gives (24-22)*3600 - 1800 = 5400.
    /// </summary>
    public int GetServerDateDif(int hour = 24, int min = 0, int sec = 0) {
        DateTime dt = ServerDateTime;
        hour = hour < dt.Hour ? hour + 24 : hour;
        int dt_diff = (hour - dt.Hour) * 3600;
        dt_diff -= dt.Minute * 60 + dt.Second;
        dt_diff += min * 60 + sec;
        return dt_diff;
    }


    public void SetServerDateTime(uint utc, int zone, int todayHour)
    {
        // DST is inferred by comparing the hour computed without DST against the hour the server
        // reported.
        ServerUTC = (int)utc + 1;
        serverZone = zone;
        if (UTCUtils.GetStandardUTCDateTime(ServerUTC, zone, false).Hour == todayHour)
        {
            serverIsDst = false;
        }
        else {
            serverIsDst = true;
        }
        if (nextDaySecond == 0)
        {
            // The next midnight is computed only on the first call and later kept up by LoopSync.
            // Example: todayHour 22 and utc%3600 of 600 give 3600 + 3000 = 6600 seconds ahead.
            nextDaySecond = utc + (23 - todayHour) * 3600 + (3600 - utc % 3600); //刚获取到服务器时间，距离下个零点的时间差为
            Today = GetDays();
        }
        Debug.Log(string.Format("服务器时间更新，所在时区 {0} ，当前时间 {1}点，UTC时间 {2}，是否在夏令时 {3}", zone, todayHour, utc, serverIsDst));
        LaunchSync();
    }

    private void LoopSync(float interval)
    {
        int nowUTC = UTCUtils.LocalUTC;
        int timeDif = nowUTC - timeStamp;
        // A jump of 10 s or more, or time going backward, counts as a clock change. The loop stops
        // and new server time is requested.
        if (timeDif == 0)
        {
            return;
        }
        else if (timeDif >= 10 || timeDif < 0)
        {
            //时间差过大，很可能玩家切换了当前时区，需要重新获取服务器时间与本地的时间同步
            StopSync();
            Debug.Log(string.Format("服务器时间同步器单次同步时差为 {0}，准备重新获取", timeDif));
            new ServerTimeRequester().Exec();
        }
        else {
            timeStamp = nowUTC;
            //更新服务器时间
            ServerUTC += timeDif;
            if (ServerUTC > nextSyncStamp)
            {
                nextSyncStamp += SYNC_INTERVAL;
                new ServerTimeRequester().Exec();
            }
            CMDCenter.DispatchCmd("ServerTime");
            //是否到第二天
            if (ServerUTC >= nextDaySecond)
            {
                CMDCenter.DispatchCmd("ServerDay");
                // Landing exactly on midnight adds one day. If the tick overshot, the offset to
                // the next midnight is computed from the current server time instead.
                if (ServerUTC == nextDaySecond)
                {
                    nextDaySecond = ServerUTC + 86400;
                }
                else {
                    nextDaySecond = ServerUTC + GetServerDateDif();
                }
                Today = GetDays();
            }
        }
    }
    public void LaunchSync()
    {
        // StopSync runs first so that only one loop timer exists at a time. A loopTimeID of 0
        // means no timer is running.
        StopSync();
        timeStamp = UTCUtils.LocalUTC;
        nextSyncStamp = ServerUTC + SYNC_INTERVAL;
        loopTimeID = TimerManager.AddTimer(0.3f, LoopSync, false);//300ms
    }
    public void StopSync()
    {
        if (loopTimeID == 0)
        {
            return;
        }
        TimerManager.Remove(loopTimeID);
        loopTimeID = 0;
    }

    public int GetTime2SundayZero()
    {
        // Counts to the midnight that ends Sunday. On Friday (dowIndex 5) the result is Time2Zero
        // plus 2 days, which reaches Monday 00:00.
        int dowIndex = (int)ServerDateTime.DayOfWeek;
        if (dowIndex == 0)
        {
            return (int)Time2Zero;
        }
        else {
            return (int)Time2Zero + 86400 * (7 - dowIndex); // 剩余零点时长 +  剩余整天计算
        }
    }
}

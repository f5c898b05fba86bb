/*
 * Builds up a paged ranking list from byte packets. Each ReadRank call reads the total, then an
 * optional sync stamp that restarts the list when it changes, then appends the entries that
 * follow. HaveNext and Page work out paging state from how many entries are loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class RankDataList
{
    public int Sync
    {
        get;
        private set;
    }

    public int PageCount
    {
        get;
        private set;
    }

    public int TotalCount
    {
        get;
        private set;
    }

    public List<IRankData> RankList
    {
        get;
        private set;
    }

    public IRankData OwnRank
    {
        get;
        private set;
    }

    public bool HaveNext
    {
        get
        {
            return RankList.Count < TotalCount;
        }
    }

    public int Page
    {
        get
        {
            // Integer division of loaded entries, e.g. 45 entries with PageCount 20 gives 2.
            return RankList.Count / PageCount;
        }
    }

    public RankDataList(int page = 20)
    {
        TotalCount = 0;
        Sync = 0;
        // A zero or negative size falls back to 20, so Page never divides by zero.
        PageCount = page > 0 ? page : 20;
        RankList = new List<IRankData>();
    }

    public bool ReadRank(bool isSync, byte show, ByteArray data)
    {
        bool isClear = false;
        // Read as an unsigned byte, so the total is at most 255.
        TotalCount = data.ReadUInt8();
        if (isSync)
        {
            int sync = data.ReadInt32();
            if (sync != Sync)
            {
                // A changed stamp makes the loaded entries stale, so the list is emptied and true
                // is returned to the caller.
                isClear = true;
                Sync = sync;
                RankList.Clear();
            }
        }
        int count = data.ReadUInt8();
        for (int index = 0; index < count; ++index)
        {
            RankData rankData = new RankData().ReadByte(show, data, 1);
            RankList.Add(rankData);
        }
        return isClear;
    }

    public void Clear()
    {
        RankList.Clear();
        TotalCount = 0;
        Sync = 0;
    }
}

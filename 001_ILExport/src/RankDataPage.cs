/*
 * One ranking board for a single type, filled from a byte packet with the player's own rank and
 * value followed by the entries. At read time it is stamped with the manager's RefreshTime, so
 * CanRefresh becomes true once the manager holds a different refresh time.
 */
using System;
using Core;
using UnityEngine;
using System.Collections.Generic;

public class RankDataPage
{
    public ushort Type
    {
        get;
        private set;
    }

    public int MyRank
    {
        get;
        private set;
    }

    public int LastRefresh
    {
        get;
        private set;
    }

    private List<RankData> _ranks;
    public int Count { get { return _ranks.Count; } }

    public int MyValue { get; private set; }

    public bool CanRefresh
    {
        get
        {
            return LastRefresh != Player.Instance.RankMgr.RefreshTime;
        }
    }

    public RankData[] Ranks
    {
        // Returns a new array each call, so changing it leaves the page's list untouched.
        get { return _ranks.ToArray(); }
    }

    public RankDataPage ReadByte(ByteArray data)
    {
        Type = data.ReadUInt8();
        MyRank = data.ReadInt32();
        MyValue = data.ReadInt32();
        int count = data.ReadUInt8();
        _ranks = new List<RankData>(count);
        for (int index = 0; index < count; ++index)
        {
            _ranks.Add(new RankData().ReadByte(Type, data));
        }
        LastRefresh = Player.Instance.RankMgr.RefreshTime;
        return this;
    }

    public RankDataPage()
    {
        _ranks = new List<RankData>();
    }
}

/*
 * Holds the ranking summary and the per-type boards. ReadByteByTotal sets RefreshTime and rebuilds
 * the list of board types, each with an optional top entry. ReadByteByType stores or replaces one
 * board by type. Both dispatch a command after updating, so listeners read the new data. A board
 * read after a total packet carries that packet's RefreshTime.
 */
using System;
using Core;
using UnityEngine;
using System.Collections.Generic;
using Pair = Core.Pair<ushort, IRankData>;

public class RankManager
{
    public const byte PERSONAL = 1;
    public const byte lEGION = 2;

    public int RefreshTime
    {
        get; private set;
    }

    /// <summary>
    /// 主界面的排行榜
    /// </summary>
    private Dictionary<ushort, RankDataPage> _pages;
    /// <summary>
    /// 主面板的显示类型
    /// </summary>
    private List<Pair> _allTypes;
    /// <summary>
    /// 所有排行榜自己的排名
    /// </summary>
    public Dictionary<int, int> _myRank;

    /// <summary>
    /// 是否可以刷新
    /// </summary>
    public bool CanRefresh
    {
        get
        {
            // Also true while RefreshTime is 0, which is its value before any total packet has
            // been read.
            return ServerDateSync.Instance.ServerUTC < RefreshTime || RefreshTime == 0;
        }
    }

    public List<Pair> GetPairs(bool IsPersonal)
    {
        List<Pair> pairList = new List<Pair>();
        foreach (Pair pair in _allTypes)
        {
            Debug.Log("item is " + pair.Value);
            // The PERSONAL bit of the type key picks the group, e.g. type 3 counts as personal and
            // type 2 does not.
            if (IsPersonal == ((pair.Key & PERSONAL) > 0))
            {
                pairList.Add(pair);
            }
        }
        return pairList;
    }
    public RankDataPage GetPage(ushort type)
    {
        RankDataPage page;
        // Leaves page null when that type has not been loaded.
        _pages.TryGetValue(type, out page);
        return page;
    }

    /// <summary>
    /// 获取种类排行榜的自己的排名
    /// </summary>
    public int GetMyRank(ushort type)
    {
        RankDataPage page;
        if (_pages.TryGetValue(type, out page))
        {
            return page.MyRank;
        }
        // -1 means no board for this type has been read.
        return -1;
    }

    /// <summary>
    /// 排行榜主界面的排名
    /// </summary>
    /// <param name="data">bytes</param>
    public void ReadByteByTotal(ByteArray data)
    {
        RefreshTime = data.ReadInt32();
        int count = data.ReadUInt8();
        // The list is rebuilt from each packet, not merged with the old one.
        _allTypes.Clear();
        for (int index = 0; index < count; ++index)
        {
            ushort type = data.ReadUInt8();
            Debug.LogFormat("接收到类型：{0}", type);
            RankData data1 = null;
            // A false flag means no entry follows for this type, and the pair holds null.
            if (data.ReadBoolean())
            {
                data1 = new RankData().ReadByte(type, data);
            }
            _allTypes.Add(new Pair(type, data1));
        }
        CMDCenter.DispatchCmd("Rank_Refresh");
    }

    /// <summary>
    /// 排行榜的分排行
    /// </summary>
    /// <param name="data">bytes</param>
    /// <param name="refreshTime">时间</param>
    public RankDataPage ReadByteByType(ByteArray data, int refreshTime)
    {
        RankDataPage page = new RankDataPage().ReadByte(data);
        if (_pages.ContainsKey(page.Type))
        {
            _pages[page.Type] = page;
            
        }
        else
        {
            _pages.Add(page.Type, page);
        }
        CMDCenter.DispatchCmd("TypeRank_Refresh", page.Type, page);
        return page;
    }

    public RankManager()
    {
        _pages = new Dictionary<ushort, RankDataPage>();
        _allTypes = new List<Pair>();
        _myRank = new Dictionary<int, int>();
    }
}

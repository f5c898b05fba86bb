/*
 * Remembers, for each chapter map, the grid cell where the hero last stood, and keeps it as one
 * comma-separated player string. A lazy singleton holds a flat int list of triples (map config ID,
 * x, y). The first Get or Save call loads that list from local player data, and every save
 * rewrites the whole string. A map with no saved entry falls back to a cell worked out from the
 * map's entry coordinates.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;
using LitJson;
using HotIL.Generated;

/// <summary>
/// 章节地图管理器
/// </summary>
public class ChapterMapManager
{
    /// <summary>
    /// 第一个是chapter配置ID，第二个是_index.x，第三个是_index.y
    /// </summary>
    List<int> localtion_datas;
    private static ChapterMapManager instance = null;
    /// <summary>
    /// Set by LoadLocal, so the stored string is read only once, on the first Get or Save call.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// 章节地图是否为打开状态
    /// </summary>
    public bool InChapter { get; set; } = false;

    public static ChapterMapManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ChapterMapManager();
            }
            return instance;
        }
    }

    public ChapterMapManager()
    {
        localtion_datas = new List<int>();
    }

    public Vector2Int GetHeroLocation(ChapterMap map)
    {
        if (!isInit)
        {
            LoadLocal();
        }

        // Steps through the list three ints at a time, one triple per map, and stops at the first
        // triple whose map ID matches.
        for(int i = 0; i < localtion_datas.Count; i += 3)
        {
            if(localtion_datas[i] == map.Sid)
            {
                return new Vector2Int(localtion_datas[i + 1], localtion_datas[i + 2]);
            }
        }

        // Without a saved triple, each entry coordinate is scaled by 4 and offset by 2; for
        // example, EnterX 3 and EnterY 1 give (14, 6).
        return new Vector2Int(map.EnterX * 4 + 2, map.EnterY * 4 + 2);
    }

    public void SaveHeroLocation(int mapsid, Vector2Int index)
    {
        if (!isInit)
        {
            LoadLocal();
        }

        for (int i = 0; i < localtion_datas.Count; i += 3)
        {
            // An existing triple is updated in place, so each map keeps at most one entry.
            if (localtion_datas[i] == mapsid)
            {
                localtion_datas[i + 1] = index.x;
                localtion_datas[i + 2] = index.y;
                SaveLocal();
                return;
            }
        }

        localtion_datas.Add(mapsid);
        localtion_datas.Add(index.x);
        localtion_datas.Add(index.y);
        SaveLocal();
    }

    private void LoadLocal()
    {
        string arr = LocalUserData.Instance.GetPlayerString("chapter_location");
        // An empty stored string leaves the list from the constructor untouched, which is empty on
        // first load.
        if(arr != "")
        {
            int[] datas = ConfigUtils.ParseIntArr(arr);
            localtion_datas = new List<int>(datas);
        }
        isInit = true;
    }

    private void SaveLocal()
    {
        string str = "";
        // Writes each triple as "sid,x,y" and joins them with commas; for example, two maps give
        // "5,14,6,7,2,2".
        for(int i = 0; i < localtion_datas.Count; i += 3)
        {
            if (i == 0)
            {
                str = string.Format(
                    "{0},{1},{2}",
                    localtion_datas[i],
                    localtion_datas[i + 1],
                    localtion_datas[i + 2]
                );
            }
            else str+= string.Format(
                ",{0},{1},{2}",
                localtion_datas[i],
                localtion_datas[i + 1],
                localtion_datas[i + 2]
            );
        }

        LocalUserData.Instance.SavePlayerData("chapter_location", str);
    }
}

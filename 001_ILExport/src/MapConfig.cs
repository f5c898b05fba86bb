/*
 * Lazily created singleton that LoadConfig fills from four text assets: a comma-separated 600×600
 * grid of cell sids, and JSON arrays for cell-state menus, mesh sizes and animated frames. Frames
 * are registered in FrameCache under their names. OnDestroy removes those frames and drops the
 * singleton, so the next Instance access builds an empty config that needs LoadConfig again.
 * ReplaceGroup clears a group cell and updates its group neighbours, whose sids above a base of
 * 200 or 300 hold one bit per 2×2 block of group cells they are a corner of.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LitJson;

using Core;

public class MapConfig {
    private static MapConfig sInstance;

    //格子宽度比例，一格为 5 个世界单位
    public const float GridWidth = 1f;

    /// <summary>
    /// Indexed [y][x]. LoadConfig fills it row by row from the flat list, so row 2, column 5 is
    /// entry 600*2+5 = 1205.
    /// </summary>
    public int[][] mapDatas;
    //地图位置菜单映射
    public Dictionary<MapEnumManager.MapCellStateEnum, MapMenuLocation> mapMenuConfigDy;

    //资源模型大小映射
    private Dictionary<int, MapMeshModel> mapMeshDy;

    private List<string> frameKeyList;

    public void LoadConfig() {
        TextAsset textAsset = ResourceManager.Instance.GetAsset<TextAsset>("MapConfig");
        string[] strs = textAsset.text.Split(',');
        int strCount = strs.Length;
        // The asset must supply at least 360,000 entries, or indexing strs throws; any entries
        // beyond that are ignored.
        mapDatas = new int[600][];
        for (int i = 0; i < 600; i++) {
            mapDatas[i] = new int[600];
            for (int j = 0; j < 600; j++) {
                int index = 600 * i + j;
                int cellData = int.Parse(strs[index]);
                mapDatas[i][j] = cellData;
            }
        }
        textAsset = ResourceManager.Instance.GetAsset<TextAsset>("MapMenuConfig");
        mapMenuConfigDy = new Dictionary<MapEnumManager.MapCellStateEnum, MapMenuLocation>();
        JsonData datas = JsonMapper.ToObject(textAsset.text);
        foreach (JsonData data in datas) {
            bool isShowName=(bool)data["isShowName"];
            string image = (string)data["image"];
            string text = (string)data["text"];
            string ps = (string)data["position"];
            string function = (string)data["function"];
            int count = (int)data["count"];
            // The sid is cast to byte before the enum, so only its low 8 bits are kept; for
            // example, 257 becomes 1.
            MapEnumManager.MapCellStateEnum state = (MapEnumManager.MapCellStateEnum)(byte)((int)data["sid"]);

            MapMenuLocation sbc = new MapMenuLocation(state,isShowName, image,text, ps,count, function);

            // Assigning through the indexer lets a later entry with the same state replace an
            // earlier one.
            mapMenuConfigDy[state] = sbc;
        }

        mapMeshDy = new Dictionary<int, MapMeshModel>();
        textAsset = ResourceManager.Instance.GetAsset<TextAsset>("MapMeshConfig");
        datas = JsonMapper.ToObject(textAsset.text);
        foreach (JsonData data in datas) {
            MapMeshModel meshModel = new MapMeshModel((int)data["sid"], (byte)((int)data["type"]), (byte)((int)data["width"]), (byte)((int)data["height"]));
            mapMeshDy[meshModel.Sid] = meshModel;
        }

        //FrameCache
        frameKeyList = new List<string>();
        textAsset = ResourceManager.Instance.GetAsset<TextAsset>("MapFrameConfig");
        datas = JsonMapper.ToObject(textAsset.text);
        foreach (JsonData data in datas) {
            int sid = ((int)data["sid"]);
            string frameName = (string)data["name"];
            string url = (string)data["url"];
            // Each sort value is formatted into url to name one sprite, and the frames are added
            // in that order.
            string[] sort = ((string)data["sort"]).Split(',');
            frameKeyList.Add(frameName);
            FrameModel frame = new FrameModel();
            string atlasName = "Map_Terrain";
            // Sids of 100 and above take their sprites from the MapRoute atlas; all others use
            // Map_Terrain.
            if (sid >= 100) {
                atlasName = "MapRoute";
            }
            for (int i = 0; i < sort.Length; i++) {
                frame.AddFrame(SpriteAtlasCache.Instance.GetSprite(string.Format(url, sort[i]), atlasName));
            }
            FrameCache.Instance.AddCache(frameName, frame);
        }
    }

    //替换组
    public void ReplaceGroup(int x, int y) {
        // A sid outside both group ranges leaves the grid unchanged.
        int sid = mapDatas[y][x];

        int begionSid = -1;
        int endSid = -1;

        // Group sids lie strictly inside the range, so 201..215 or 301..315; each range forms
        // its own group.
        if (sid > 200 && sid < 216) {
            begionSid = 200;
            endSid = 216;
        } else if (sid > 300 && sid < 316) {
            begionSid = 300;
            endSid = 316;
        }
        if (begionSid > 0 && endSid > 0) {
            mapDatas[y][x] = 0;
            // The block with (x,y) as its −x,−y corner: if the other three cells are in the group,
            // each loses the bit for this block. The bits are 1 for a block toward +x,+y, 2 toward
            // −x,+y, 4 toward +x,−y and 8 toward −x,−y. Later checks see cells already updated
            // here, so a neighbour zeroed in this block can make a later block's check fail.
            if (CheckSidIsGroup(x + 1, y, begionSid, endSid) && CheckSidIsGroup(x, y + 1, begionSid, endSid) && CheckSidIsGroup(x + 1, y + 1, begionSid, endSid)) {
                ReverseSummation(x + 1, y, 2, begionSid, endSid);
                ReverseSummation(x, y + 1, 4, begionSid, endSid);
                ReverseSummation(x + 1, y + 1, 8, begionSid, endSid);
            }
            // The block toward −x,+y of (x,y).
            if (CheckSidIsGroup(x - 1, y, begionSid, endSid) && CheckSidIsGroup(x, y + 1, begionSid, endSid) && CheckSidIsGroup(x - 1, y + 1, begionSid, endSid)) {
                ReverseSummation(x - 1, y, 1, begionSid, endSid);
                ReverseSummation(x, y + 1, 8, begionSid, endSid);
                ReverseSummation(x - 1, y + 1, 4, begionSid, endSid);
            }
            // The block toward +x,−y of (x,y).
            if (CheckSidIsGroup(x + 1, y, begionSid, endSid) && CheckSidIsGroup(x, y - 1, begionSid, endSid) && CheckSidIsGroup(x + 1, y - 1, begionSid, endSid)) {
                ReverseSummation(x + 1, y, 8, begionSid, endSid);
                ReverseSummation(x, y - 1, 1, begionSid, endSid);
                ReverseSummation(x + 1, y - 1, 2, begionSid, endSid);
            }
            // The block toward −x,−y of (x,y).
            if (CheckSidIsGroup(x - 1, y, begionSid, endSid) && CheckSidIsGroup(x, y - 1, begionSid, endSid) && CheckSidIsGroup(x - 1, y - 1, begionSid, endSid)) {
                ReverseSummation(x - 1, y, 4, begionSid, endSid);
                ReverseSummation(x, y - 1, 2, begionSid, endSid);
                ReverseSummation(x - 1, y - 1, 1, begionSid, endSid);
            }
        }
    }
    //运用逆运算替换
    private void ReverseSummation(int x, int y, int value, int begionSid, int endSid) {
        // A result that falls out of the group range zeroes the cell. With base 200, sid 203 minus
        // 2 gives 201 and stays, but 202 minus 2 gives 200, which is not above the base, so the
        // cell becomes 0.
        int newSid = mapDatas[y][x];
        newSid -= value;
        if (newSid > begionSid && newSid < endSid) {
            mapDatas[y][x] = newSid;
        } else {
            mapDatas[y][x] = 0;
        }
    }
    //检查是否属于同一组
    private bool CheckSidIsGroup(int x, int y, int begionSid, int endSid) {
        // Cells outside the map count as not in the group, so edge cells belong to fewer blocks.
        if (!MapManager.Instance.IsInRange(x, y))
            return false;
        int newSid = mapDatas[y][x];
        if (newSid > begionSid && newSid < endSid)
            return true;
        return false;
    }

    //根据index判断是否是树
    public bool IsTree(int cellId) {
        // Sids 101..115 and 201..215 count as trees; the 301..315 group does not.
        if (cellId > 100 && cellId < 116)
            return true;
        if (cellId > 200 && cellId < 216)
            return true;
        return false;
    }

    public MapMenuLocation GetMenuConfig(MapEnumManager.MapCellStateEnum state) {
        // The dictionary indexer throws KeyNotFoundException for a state with no menu entry,
        // unlike GetMeshConfig, which returns null.
        return mapMenuConfigDy[state];
    }

    public MapMeshModel GetMeshConfig(int sid) {
        if (mapMeshDy.ContainsKey(sid)) {
            return mapMeshDy[sid];
        }
        return null;
    }

    public static MapConfig Instance {
        get {
            if (sInstance == null) {
                sInstance = new MapConfig();
            }
            return sInstance;
        }
    }

    /// <summary>
    /// Relies on LoadConfig having run, because frameKeyList is only created there.
    /// </summary>
    public void OnDestroy() {
        for (int i = 0; i < frameKeyList.Count; i++) {
            FrameCache.Instance.Remove(frameKeyList[i]);
        }
        sInstance = null;
    }

}

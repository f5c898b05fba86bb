/*
 * Keeps a pooled window of map tile components around a center grid point on a 600 by 600 map.
 * UpdateCell first recycles cells that fell outside the 19 by 19 window, then fills every empty
 * position inside it from MapConfig ids and MapDataManager data, choosing a mountain, normal or
 * world-boss cell type. Each shown cell is tracked twice, in mapcellArray for iteration and in
 * mapLocationArray indexed [y][x] for lookup, and every step updates both together. Per-type
 * queues reuse released cells, and ReplaceCell swaps a cell for one of another type when its new
 * data needs a different type.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class MapCellManager : TimerComponent
{
    /// <summary>
    /// Pool key: each value gets its own queue of released cells and its own prefab in CreateCell.
    /// </summary>
    public enum MapCellType
    {
        Mountain,
        Normal,
        WorldBoss,
    }
    //地图cell类型
    public const ushort MapCellResourcesType = 901;
    public const ushort MapCellNPCType = 902;
    public const ushort MapCellPlayerType = 903;
    public const ushort MapCellLeagueType = 904;
    public const ushort MapCellStandType = 200;

    public const ushort MapCellForbiddType = 2000;
    /// <summary>
    /// Half the window size in cells; with the center cell the window spans 2 * 9 + 1 = 19 cells
    /// each way.
    /// </summary>
    public const short Screen_RW = 9;
    public const short Screen_RH = 9;

    /// <summary>
    /// Every cell currently shown; ClearOutsideCell scans it and RefreshData iterates over a copy
    /// of it.
    /// </summary>
    private List<MapCellBase> mapcellArray;
    /// <summary>
    /// Filled in Awake with one queue per enum value, so indexing by any MapCellType finds a queue.
    /// </summary>
    private Dictionary<MapCellType, Queue<MapCellBase>> cellPool;
    /// <summary>
    /// Prefabs cached by CreateCell, loaded at most once per type when loading succeeds.
    /// </summary>
    private Dictionary<MapCellType, GameObject> templatePool;
    /// <summary>
    /// 所有子节点
    /// </summary>
    [SerializeField]
    private Transform cell_Parent = null;
    
    /// <summary>
    /// [y,x]
    /// </summary>
    MapCellBase[][] mapLocationArray;

    /// <summary>
    /// 每屏宽高
    /// </summary>
    short screen_width;
    short screen_height;

    /// <summary>
    /// Set in Awake; a later manager that awakes replaces the earlier one.
    /// </summary>
    static MapCellManager sInstance;
    public static MapCellManager Instance
    {
        get
        {
            return sInstance;
        }
    }

    void Awake()
    {
        sInstance = this;

        // 19 * 19 = 361 slots preallocated for the list of shown cells.
        screen_width = (Screen_RW * 2) + 1;
        screen_height = (Screen_RH * 2) + 1;

        mapcellArray = new List<MapCellBase>(screen_width * screen_height);

        // Fixed 600 by 600 grid, matching the 0..599 clamps used by the window methods.
        mapLocationArray = new MapCellBase[600][];

        for (int i = 0; i < 600; i++)
        {
            //每一行放入600块地图块
            mapLocationArray[i] = new MapCellBase[600];
        }

        cellPool = new Dictionary<MapCellType, Queue<MapCellBase>>();
        templatePool = new Dictionary<MapCellType, GameObject>();
        foreach (MapCellType type in System.Enum.GetValues(typeof(MapCellType)))
        {
            cellPool.Add(type, new Queue<MapCellBase>());
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Clearing runs first so released cells go back to their pools and their slots become null,
    /// letting ShowInsideCell reuse those cells and refill the slots.
    /// </summary>
    public void UpdateCell(Vector2Int centerGp)
    {
        ClearOutsideCell(centerGp);
        ShowInsideCell(centerGp);
        // Only logs; a full window holds 361 cells, so this threshold leaves headroom above that.
        if (mapcellArray.Count > 400)
        {
            Debug.LogErrorFormat("mapcellArray count ----------------------{0}", mapcellArray.Count);
        }
    }

    /// <summary>
    /// 清空屏幕外的物体
    /// </summary>
    /// <param name="centerGp"></param>
    void ClearOutsideCell(Vector2Int centerGp)
    {
        // Bounds here are inclusive and clamped to 0..599; e.g. center (3, 598) keeps x 0..12 and
        // y 589..599.
        Vector2Int minBorder = new Vector2Int(centerGp.x - Screen_RW, centerGp.y - Screen_RH);
        minBorder.x = minBorder.x < 0 ? 0 : minBorder.x;
        minBorder.y = minBorder.y < 0 ? 0 : minBorder.y;
        Vector2Int maxBorder = new Vector2Int(centerGp.x + Screen_RW, centerGp.y + Screen_RH);
        maxBorder.x = maxBorder.x > 599 ? 599 : maxBorder.x;
        maxBorder.y = maxBorder.y > 599 ? 599 : maxBorder.y;

        // Removal is done in a second pass so mapcellArray is not changed while it is being
        // indexed.
        var removelist = new List<MapCellBase>();

        for (int i = 0; i < mapcellArray.Count; i++)
        {
            var cell = mapcellArray[i];
            //逻辑位置超出屏幕
            if (cell.Gp == null || cell.Gp.X < minBorder.x || cell.Gp.Y < minBorder.y
                || cell.Gp.X > maxBorder.x || cell.Gp.Y > maxBorder.y)
            {
                //数据清理
                removelist.Add(cell);
                // Clearing the slot lets ShowInsideCell place a new cell there later.
                if (cell.Gp != null)
                {
                    //二维数组[y][x]
                    mapLocationArray[cell.Gp.Y][cell.Gp.X] = null;
                }
            }
        }

        for (int i = 0; i < removelist.Count; i++)
        {
            var cell = removelist[i];
            // PutInPool calls LeaveUnused and parks the cell before it is dropped from the list.
            PutInPool(cell);
            mapcellArray.Remove(cell);
        }
    }

    /// <summary>
    /// 显示屏幕中的物体 并确认该物体的唯一性
    /// </summary>
    /// <param name="centerGp"></param>
    void ShowInsideCell(Vector2Int centerGp)
    {
        Vector2Int minBorder = new Vector2Int(centerGp.x - Screen_RW, centerGp.y - Screen_RH);
        minBorder.x = minBorder.x < 0 ? 0 : minBorder.x;
        minBorder.y = minBorder.y < 0 ? 0 : minBorder.y;

        // Upper bounds are exclusive and clamped to 600, one past the inclusive bounds of
        // ClearOutsideCell, so both methods cover the same square; e.g. center (595, 10) gives x
        // 586..599 and y 1..19.
        Vector2Int maxBorder = new Vector2Int(centerGp.x + Screen_RW + 1, centerGp.y + Screen_RH + 1);
        maxBorder.x = maxBorder.x > 600 ? 600 : maxBorder.x;
        maxBorder.y = maxBorder.y > 600 ? 600 : maxBorder.y;
        //从上往下渲染
        for (int y = minBorder.y; y < maxBorder.y; y++)
        {
            //从左往右渲染
            for (int x = minBorder.x; x < maxBorder.x; x++)
            {
                // mapDatas is indexed [y][x], the same way as mapLocationArray.
                var mapid = MapConfig.Instance.mapDatas[y][x];
                var meshConfig = MapConfig.Instance.GetMeshConfig(mapid);
                //这儿是缺配置，或者单纯没有添加SexyMesh
                if (mapid > MapCellForbiddType && meshConfig == null)
                {
                    // Such positions get no cell, so their slot stays null and is checked again on
                    // every update.
                    continue;
                }

                // Only empty slots are filled, so each position holds at most one cell.
                if (mapLocationArray[y][x] == null)
                {
                    MapCellBase mapCell = null;
                    // Ids above MapCellForbiddType give Mountain, world-boss NPC data gives
                    // WorldBoss, and everything else is Normal.
                    MapCellType type = MapCellType.Normal;
                    //使mapdata同步
                    MapDataBase dataModel = MapDataManager.Instance.GetDataByPosition(x, y);
                    //只所以要分类，出于优化考虑，山脉复用率很高，而且数量最多，不需要移动，不需要绑定数据。
                    if (mapid > MapCellForbiddType)
                    {
                        type = MapCellType.Mountain;
                    }
                    else if (dataModel != null && dataModel is MapDataNpc && (dataModel as MapDataNpc).IsWorldBoss())
                    {
                        type = MapCellType.WorldBoss;
                    }
                    // The CellId and MapData setters fire their hooks only when the value differs
                    // from what the pooled cell already holds.
                    mapCell = GetInPool(type);
                    mapCell.CellId = mapid;
                    mapCell.MapData = dataModel;
                    mapLocationArray[y][x] = mapCell;
                    mapcellArray.Add(mapCell);
                    mapCell.SetGamePoint(x, y);
                }
            }
        }
    }

    /// <summary>
    /// 局部数据更改（同是对象池中的替换）
    /// </summary>
    void ReplaceCell(int x, int y, MapDataBase mapdata)
    {
        // The slot at (x, y) must hold a cell; the callers pass positions of cells already shown
        // there.
        MapCellBase mapCell = mapLocationArray[y][x];
        // Only Normal or WorldBoss is chosen here, decided by the new data alone.
        MapCellType replaceType = MapCellType.Normal;
        if (mapdata != null && mapdata is MapDataNpc && (mapdata as MapDataNpc).IsWorldBoss())
        {
            replaceType = MapCellType.WorldBoss;
        }
        //cell的类型不同
        if (mapCell.Type != replaceType)
        {
            // On a type change the old cell goes back to its pool and a cell of the new type takes
            // its place in both collections.
            PutInPool(mapCell);
            mapcellArray.Remove(mapCell);
            MapCellBase newMapCell = GetInPool(replaceType);
            mapLocationArray[y][x] = newMapCell;
            mapcellArray.Add(newMapCell);
            newMapCell.SetGamePoint(x, y);
            // The id is read again from MapConfig because the cell taken from the pool may still
            // carry an id from its previous use.
            newMapCell.CellId = MapConfig.Instance.mapDatas[y][x];
            newMapCell.MapData = mapdata;
        }
        else
        {
            // Same type: the cell is rebound in place, and when the data is removed the config id
            // is set again.
            mapCell.MapData = mapdata;
            if (mapdata == null)
            {
                mapCell.CellId = MapConfig.Instance.mapDatas[y][x];
            }
        }
    }

    /// <summary>
    /// 将所有的数据显示最新
    /// </summary>
    public void RefreshData()
    {
        // Iterates over a copy because ReplaceCell can remove and add entries in mapcellArray.
        var cells = mapcellArray.ToArray();
        for (int i = 0, count = cells.Length; i < count; i++)
        {
            var mapcell = cells[i];
            MapDataBase mapdata = MapDataManager.Instance.GetDataByPosition(mapcell.Gp.X, mapcell.Gp.Y);
            // Only MapDataCell cells that currently have data at their position are rebound; cells
            // whose data is gone are left as they are.
            if (mapcell is MapDataCell && mapdata != null)
            {
                ReplaceCell(mapcell.Gp.X, mapcell.Gp.Y, mapdata);
            }
        }
    }
    /// <summary>
    /// 添加一个新的数据
    /// </summary>
    public void AddSingleData(MapDataBase mapData)
    {
        if (mapData == null)
            return;
        // The position comes from the data; if no MapDataCell is shown there, nothing is rebound
        // now.
        var mapcell = GetCellBaseByPosition(mapData.X, mapData.Y);
        if (mapcell is MapDataCell)
        {
            ReplaceCell(mapcell.Gp.X, mapcell.Gp.Y, mapData);
        }
    }

    /// <summary>
    /// 没有数据，会被回收机制处理掉的。不会报错。
    /// </summary>
    public void UpdateSingleData(int x, int y)
    {
        // Refreshes in place only when a cell is shown there and already has data; no cell is
        // swapped or rebound.
        MapCellBase mapcell = GetCellBaseByPosition(x, y);
        if (mapcell == null) return;

        MapDataCell mapDataCell = mapcell as MapDataCell;
        if (mapDataCell != null && mapDataCell.MapData != null)
        {
            mapDataCell.UpdateData();
        }
    }

    public void RemoveSingleData(int x, int y)
    {
        MapCellBase mapcell = GetCellBaseByPosition(x, y);
        if (mapcell == null) return;

        if (mapcell is MapDataCell)
        {
            // Passing null keeps a Normal cell in place with its config id reapplied, or swaps a
            // WorldBoss cell back to Normal.
            ReplaceCell(x, y, null);
        }
    }

    /// <summary>
    /// 根据横纵坐标获取 MapCell(不会获得层级cell)
    /// </summary>
    public MapDataCell GetCellByPosition(int x, int y)
    {
        // Returns null for empty slots and for cells that are not MapDataCell; x and y must lie in
        // 0..599.
        var mapcell = mapLocationArray[y][x];
        if (mapcell != null && mapcell is MapDataCell)
        {
            return mapcell as MapDataCell;
        }
        return null;
    }

    public MapCellBase GetCellBaseByPosition(int x, int y)
    {
        var mapcell = mapLocationArray[y][x];
        return mapcell;
    }

    #region 缓存机制

    /// <summary>
    /// Reuses the oldest released cell of that type before instantiating a new one.
    /// </summary>
    MapCellBase GetInPool(MapCellType cellType)
    {
        if (cellPool[cellType].Count > 0)
        {
            return cellPool[cellType].Dequeue();
        }
        return CreateCell(cellType);
    }

    void PutInPool(MapCellBase mapcell)
    {
        mapcell.LeaveUnused();
        // Pooled cells are parked far away from the map instead of being destroyed.
        mapcell.transform.localPosition = new Vector3(-1000f, -1000f, -1000f);
        // Queued under the cell's own Type, the key GetInPool looks up.
        cellPool[mapcell.Type].Enqueue(mapcell);
    }

    MapCellBase CreateCell(MapCellType cellType)
    {
        GameObject prefab = null;
        // After a successful load the prefab is cached; a failed load is logged and tried again on
        // the next call.
        if (templatePool.ContainsKey(cellType))
        {
            prefab = templatePool[cellType];
        }
        else
        {
            switch (cellType)
            {
                case MapCellType.Mountain:
                    prefab = ResourceManager.Instance.GetAsset<GameObject>("MapMountainPrefab");
                    break;
                case MapCellType.Normal:
                    prefab = ResourceManager.Instance.GetAsset<GameObject>("MapCell");
                    break;
                case MapCellType.WorldBoss:
                    prefab = ResourceManager.Instance.GetAsset<GameObject>("MapWorldBossCell");
                    break;
            }
            if (prefab != null)
            {
                templatePool.Add(cellType, prefab);
            }
            else
            {
                Debug.LogFormat("templatePool is error type is {0}", cellType);
            }
        }
        if (prefab != null)
        {
            // New cells are parented under cell_Parent, and LeaveUnused clears their data before
            // first use; null is returned when no prefab is available.
            var go = Object.Instantiate(prefab, cell_Parent, false);
            var script = go.GetComponent<MapCellBase>();
            script.LeaveUnused();

            return script;
        }
        return null;
    }
    #endregion
}

/*
 * Keeps one MapSpecialCell for each configured special map position and tracks how often each hold
 * point has intercepted today. Init runs from Start and builds the cells from the
 * MapSpecialPositionModel config, keyed by Sid. It attaches each cell under this object.
 * UpdateSpecialData later swaps a cell's data when the Sid is already cached. Position lookups
 * read the config directly, not the cell cache. The hold checks map a Sid to a daily-state slot
 * and compare the player's stored count against Hold_Attack_Count.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

public class MapSpecialManager : SingletonBehaviour<MapSpecialManager>
{
    /////////////////////////////////////////////
    // 穿过特殊单位的互动逻辑
    // hold
    private const byte Hold_Attack_Count = 1;      // 拦截的次数
    /// <summary>
    /// 缓存特殊位置格子
    /// </summary>
    private Dictionary<ushort, MapSpecialCell> SpecialDy;

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        SpecialDy = new Dictionary<ushort, MapSpecialCell>();
        sInstance = this;
    }


    // Use this for initialization
    void Start()
    {
        Init();
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <returns>The list.</returns>
    public Dictionary<ushort, MapSpecialCell> GetSpecicalCellDic()
    {
        // Returns a new dictionary, so callers cannot add or remove cache entries, but the cell
        // objects are shared with the cache.
        return new Dictionary<ushort, MapSpecialCell>(SpecialDy);
    }

    private void Init()
    {
        // This replaces the empty cache made in Awake with one filled from the config.
        SpecialDy = new Dictionary<ushort, MapSpecialCell>();
        Dictionary<ushort, MapSpecialPositionModel> dic = BaseConfig<MapSpecialPositionModel, MapSpecialPositionFactory>.GetConfigs();
        foreach (MapSpecialPositionModel model in dic.Values)
        {
            MapSpecialCell cell = MapSpecialCell.Create();
            // 设置层级
            cell.transform.SetParent(transform, false);
            cell.Model = model;
            // Dictionary.Add throws if two config entries share a Sid.
            SpecialDy.Add(model.Sid, cell);
            // 将类型一一对应
            MapDataSpecial.MapSpecialType type = MapDataSpecial.MapSpecialType.Miracle;
            if (model.Type == (byte)MapEnumManager.MapSpecialType.Hole)
            {
                type = MapDataSpecial.MapSpecialType.Hole;
            }
            cell.Data = new MapDataSpecial(model.X, model.Y, type, model.Sid);
        }
    }

    /// <summary>
    /// 通过坐标获取误入点类型
    /// </summary>
    /// <returns>The special type.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    public MapEnumManager.MapSpecialType GetTypeByPosition(int x, int y)
    {
        // Scans the config entries and returns the first one at (x, y). A position with no entry
        // yields Self.
        Dictionary<ushort, MapSpecialPositionModel> dic = BaseConfig<MapSpecialPositionModel, MapSpecialPositionFactory>.GetConfigs();
        foreach (MapSpecialPositionModel t in dic.Values)
        {
            if (t.X == x && t.Y == y)
            {
                return (MapEnumManager.MapSpecialType)t.Type;
            }
        }
        return MapEnumManager.MapSpecialType.Self;
    }

    /// <summary>
    /// 更新缓存
    /// </summary>
    /// <param name="data"></param>
    public void UpdateSpecialData(MapDataSpecial data)
    {
        ushort targetId = (ushort)data.TargetId;
        if (SpecialDy.ContainsKey(targetId))
        {
            // Data whose target Sid is not in the cache is dropped.
            SpecialDy[targetId].Data = data;
        }
    }

    /// <summary>
    /// 获取对应特殊位置的拦截次数
    /// </summary>
    /// <param name="sid"></param>
    /// <returns></returns>
    public static int GetHoldDailyState(int sid)
    {
        // Only Sids 12, 13 and 14 have a hold slot, and 13 maps to slot 2 while 14 maps to slot 3.
        // Any other Sid returns -1, which callers treat as having no hold.
        int index = -1;
        switch (sid)
        {
            case 12: // 拦截
                index = DailyStateType.Hold_Spec_Attack_1;
                break;
            case 14: // 拦截
                index = DailyStateType.Hold_Spec_Attack_3;
                break;
            case 13: // 拦截
                index = DailyStateType.Hold_Spec_Attack_2;
                break;
        }
        return index;
    }

    /// <summary>
    /// 特殊位置的点判断是否已经拦截过
    /// </summary>
    /// <param name="sid"></param>
    /// <returns></returns>
    public bool IsAttackHold(int sid)
    {
        int attackCount = 0;
        int index = GetHoldDailyState(sid);
        if (index >= 0)
        {
            attackCount = Player.Instance.DailyState.GetState(index);
            // With Hold_Attack_Count at 1, a stored count of 0 returns true. After one
            // AddHoldAttackCount call the count is 1 and this returns false.
            if (attackCount < Hold_Attack_Count)
            {
                return true;
            }
        }
        return false;
    }

    public void AddHoldAttackCount(int sid)
    {
        int index = GetHoldDailyState(sid);
        if (index >= 0)
        {
            // Reads, increments and writes back the daily slot. Sids without a slot are ignored.
            int attackCount = Player.Instance.DailyState.GetState(index);
            attackCount++;
            Player.Instance.DailyState.SetState(index, attackCount);
        }
    }
}

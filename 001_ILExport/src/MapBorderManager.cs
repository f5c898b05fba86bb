/*
 * Keeps legion territory borders on the map near the view centre, plus a fixed world border. The
 * player's own legion gets one persistent frame; other legions get pooled frames keyed by legion
 * id. AddLegionBorder routes a legion to one or the other through IsSameLeague. Every frame,
 * Update clears dictionary entries farther than ShowDistance cells from CenterGP and returns them
 * to the pool, while the own-legion frame is only cleared. Legion join and leave commands rerun
 * the routing, so borders can switch role.
 */
using Core;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class MapBorderManager : SingletonBehaviour<MapBorderManager>, ICmdReceiver
{
  [SerializeField] private MapBorderItem worldBorder = null;
  private MapBorderActionItem selfBorder = null;
  private Dictionary<int, MapBorderItem> mapBorderDy;
  private List<MapBorderItem> poolList;
  /// <summary>
  /// A distance in map cells, compared with the straight-line distance from the view centre cell to
  /// a border's centre cell.
  /// </summary>
  private float ShowDistance = 20f;

  protected override void Awake()
  {
    base.Awake();
    sInstance = this;
    mapBorderDy = new Dictionary<int, MapBorderItem>();
    poolList = new List<MapBorderItem>();
    this.RegistCmd("Legion_Joined_Legion");
    this.RegistCmd("Legion_OutLegion");
  }

  public void Init()
  {
    ShowWorldBorder();
  }

  private void ShowWorldBorder()
  {
    // A radius of 300 around cell (299,299) spans cells -1..599, which UpdateBorder clamps to
    // 0..599, the whole map.
    int borderRadius = Mathf.FloorToInt(300f);
    worldBorder.UpdateBorder(borderRadius, new Vector2Int(Mathf.FloorToInt(300f) - 1, Mathf.FloorToInt(300f) - 1), MapBorderItem.Role.World);
  }

  public void AddLegionBorder(int legionId, int radius, Vector2Int pos)
  {
    MapBorderItem.Role role = Player.Instance.IsSameLeague(legionId) ? MapBorderItem.Role.Self : MapBorderItem.Role.Enemy;
    if (role == MapBorderItem.Role.Self)
    {
      if (selfBorder == null)
      {
        selfBorder = MapBorderActionItem.Create();
        selfBorder.transform.SetParent(transform, false);
      }

      selfBorder.UpdateBorder(radius, pos, role);
      selfBorder.LegionId = legionId;
    }
    else
    {
      if (mapBorderDy.ContainsKey(legionId))
      {
        mapBorderDy[legionId].UpdateBorder(radius, pos, role);
      }
      else
      {
        MapBorderItem item = GetItem();
        item.UpdateBorder(radius, pos, role);
        item.LegionId = legionId;
        mapBorderDy.Add(legionId, item);
      }
    }
  }

  public void UpdateSelfLegionRole()
  {
    if (Player.Instance.IsInLegion())
    {
      int id = Player.Instance.LegionMgr.Self.Id;
      if (mapBorderDy.ContainsKey(id))
      {
        MapBorderItem item = mapBorderDy[id];
        // Clearing first and then re-adding makes AddLegionBorder recompute the role, so a border
        // stored as an enemy can move to the own-legion frame.
        ClearBorderItem(item.LegionId);
        AddLegionBorder(id, item.Radius, item.GamePoint);
      }
    }
    else
    {
      if (selfBorder != null)
      {
        selfBorder.ClearBorder();
        // The frame object stays allocated. Re-adding it with its stored id, radius and point
        // recomputes the role, which may now place it in the dictionary instead.
        AddLegionBorder(selfBorder.LegionId, selfBorder.Radius, selfBorder.GamePoint);
      }
    }
  }

  private MapBorderItem GetItem()
  {
    MapBorderItem result = null;
    if (poolList.Count > 0)
    {
      // Takes items from the front of the pool. Items returned by ClearBorderItem have no sprite
      // and get one again when UpdateBorder assigns the role.
      result = poolList[0];
      poolList.RemoveAt(0);
      return result;
    }
    else
    {
      result = MapBorderItem.Create();
      result.transform.SetParent(transform, false);
      return result;
    }
  }

  public void RemoveLegionBorder(int legionId)
  {
    if (selfBorder != null && selfBorder.LegionId == legionId)
    {
      selfBorder.ClearBorder();
    }

    if (mapBorderDy.ContainsKey(legionId))
    {
      ClearBorderItem(legionId);
    }
  }

  private void Update()
  {
    UpdateBorder();
  }

  private void UpdateBorder()
  {
    // Keys are collected first because ClearBorderItem removes entries from mapBorderDy, and
    // removing while enumerating its Keys would throw.
    List<int> temp = new List<int>();
    Vector2Int holdGamePoint = new Vector2Int(MapWorldScene.Instance.CenterGP.X, MapWorldScene.Instance.CenterGP.Y);
    // 检查border是否显示
    foreach (int key in mapBorderDy.Keys)
    {
      MapBorderItem item = mapBorderDy[key];
      if (Vector2.Distance(holdGamePoint, item.GamePoint) > ShowDistance)
      {
        temp.Add(key);
      }
    }

    for (int i = 0; i < temp.Count; i++)
    {
      ClearBorderItem(temp[i]);
    }

    if (selfBorder != null)
    {
      if (Vector2.Distance(holdGamePoint, selfBorder.GamePoint) > ShowDistance)
      {
        selfBorder.ClearBorder();
      }
    }
  }

  private void ClearBorderItem(int key)
  {
    // The key must exist in mapBorderDy, or the indexer throws KeyNotFoundException; callers check
    // ContainsKey first or pass keys taken from the dictionary itself.
    MapBorderItem item = mapBorderDy[key];
    item.ClearBorder();
    mapBorderDy.Remove(key);
    poolList.Add(item);
  }

  void ICmdReceiver.HandlerCmd(string cmd, params object[] args)
  {
    if (cmd == "Legion_Joined_Legion" || cmd == "Legion_OutLegion")
    {
      UpdateSelfLegionRole();
    }
  }

  protected override void OnDestroy()
  {
    this.UnRegistAllCmd();
    base.OnDestroy();
  }
}

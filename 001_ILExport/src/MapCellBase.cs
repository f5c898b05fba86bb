/*
 * Base component for one tile of the map grid: it keeps the tile's grid position, config id and
 * bound data, and places itself in the scene at five units per grid step. The CellId and MapData
 * setters call the UpdateId and UpdateData hooks only when the value actually changes, so
 * subclasses react only to real changes. LeaveUnused drops the bound data when the manager pools
 * the cell.
 */
using UnityEngine;
using System;

public abstract class MapCellBase : CmdComponent
{
    protected MapDataBase mapData;
    protected MapCellManager.MapCellType type;
    protected int cellId;
    public int CellId
    {
        get { return cellId; }
        set
        {
            if (cellId == value) return;
            cellId = value;
            UpdateId();
        }
    }
    public MapCellManager.MapCellType Type { get { return type; } }

    private GamePosition gp;
    public GamePosition Gp
    {
        get { return gp; }
    }


    protected override void Awake()
    {
        base.Awake();
        gp = new GamePosition();
        cellId = -1;
    }

    protected virtual void UpdateId()
    {
    }

    public void SetGamePoint(int x, int y)
    {
        gp.X = x;
        gp.Y = y;
        // Grid Y maps to local Z; e.g. grid (3, 4) lands at local (15, 0, 20).
        transform.localPosition = new Vector3(gp.X * 5, 0, gp.Y * 5);
    }

    public virtual bool ClickEffect()
    {
        return false;
    }

    public virtual void UpdateData() { }

    public virtual void LeaveUnused()
    {
        mapData = null;
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
    }

    public MapDataBase MapData
    {
        get { return mapData; }
        set
        {
            if (mapData == value) return;
            mapData = value;
            UpdateData();
        }
    }

    public abstract MapEnumManager.MapCellStateEnum GetState();
}

/*
 * Marks a map cell as an impassable mountain: Awake sets its cell type, GetState always reports
 * Obstacle, and UpdateId loads the mesh for the cell id and centers the mountain over the
 * footprint given by the mesh config.
 */
using Core;
using UnityEngine;

public class MapCellMountain : MapCellBase
{

    ///<summary>
    ///组件
    ///</summary>
    [SerializeField]
    private MeshFilter meshFilter=null;
    [SerializeField]
    private Transform mountainTr=null;

    ///<summary>
    ///初始化
    ///</summary>
    protected override void Awake()
    {
        base.Awake();
        type = MapCellManager.MapCellType.Mountain;


    }  

    public override MapEnumManager.MapCellStateEnum GetState()
    { 
        return MapEnumManager.MapCellStateEnum.Obstacle;
    }

    public override void LeaveUnused()
    {


    }

    protected override void UpdateId()
    {
        MapMeshModel model = MapConfig.Instance.GetMeshConfig(cellId);
        if (model != null)
        {

            meshFilter.mesh = ResourceManager.Instance.GetAsset<Mesh>($"Map_Cell_{cellId}");
            // Each grid unit spans 5 world units and the mountain sits at half the footprint;
            // Width 2 and Height 3 give (5, 0, 7.5).
            mountainTr.transform.localPosition = new Vector3(5 * model.Width * 0.5f, 0, 5 * model.Height * 0.5f);
        }

    }
}

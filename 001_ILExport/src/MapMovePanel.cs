/*
 * One 12x12-cell block of the world map, drawn by a land sprite and a randomly chosen road sprite.
 * Setting either corner derives the other with a fixed span, passes both to
 * MapManager.CutOutGamePosition and re-rolls the road. MapWorldScene flags each block through
 * IsUpdateData once its data has been requested, and recycles blocks to new places by resetting a
 * corner.
 */
using Core;
using UnityEngine;


/// <summary>
/// 地图面板单元格
/// </summary>
public class MapMovePanel : MonoBehaviour
{
    /// <summary>
    /// Exclusive upper bound of the road roll: index 0 shows no road, and 1 or 2 selects a road
    /// sprite.
    /// </summary>
    const byte RoadCount = 3;

    [SerializeField]
    private SpriteRenderer contentRenderer = null;
    [SerializeField]
    private SpriteRenderer roadRenderer = null;

    private GamePosition startPoint;
    public GamePosition StartPoint
    {
        get { return startPoint; }
    }

    private GamePosition endPoint;
    public GamePosition EndPoint
    {
        get { return endPoint; }
    }



    /// <summary>
    /// Set once a data request covering this block has gone out; cleared when the block is moved to
    /// a new location.
    /// </summary>
    private bool isUpdateData;
    public bool IsUpdateData
    {
        get
        {
            return isUpdateData;
        }

        set
        {
            isUpdateData = value;
        }
    }


    GamePosition ground;




    void Awake()
    {
        GameObject prefab = ResourceManager.Instance.GetAsset<GameObject>("MapCell");
    }
    void Start()
    {
    }

    void Update()
    {
    }

 

    public void InitPiecingLocation(int x, int y)
    {
        ground = new GamePosition(x, y);
        SetGroundByPiecing();
    }

    void SetGroundByPiecing()
    {
        Sprite sp = ResourceManager.Instance.GetAsset<Sprite>("Map_Land");
        contentRenderer.sprite = sp;
    }



    /// <summary>
    /// The span is inclusive, so start (24, 36) gives end (35, 47).
    /// </summary>
    public void SetStartPoint(int x, int y)
    {
        startPoint = new GamePosition(x, y);
        endPoint = new GamePosition(x + 12 - 1, y + 12 - 1);
        UpdateCellPosition();
    }

    /// <summary>
    /// Mirror of SetStartPoint: end (35, 47) gives start (24, 36).
    /// </summary>
    public void SetEndPoint(int x, int y)
    {
        endPoint = new GamePosition(x, y);
        startPoint = new GamePosition(x - 12 + 1, y - 12 + 1);
        UpdateCellPosition();
    }


    void UpdateCellPosition()
    {
        MapManager.CutOutGamePosition(startPoint);
        MapManager.CutOutGamePosition(endPoint);

        // Random.Range with int arguments excludes the upper bound, so id is 0, 1 or 2.
        int id = UnityEngine.Random.Range(0, RoadCount);
        if (id > 0)
        {
            roadRenderer.sprite = SpriteAtlasCache.Instance.GetSprite("Map_Road_" + id, "Map_Terrain");
        }
        else
            roadRenderer.sprite = null;
    }
}

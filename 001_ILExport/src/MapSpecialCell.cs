/*
 * Places a special map cell on the map grid, sizes its icon and collider from a static position
 * model, and shows one overlay tag chosen from the dynamic data. Model must be assigned before
 * Data, because the Data setter reads model.Name and every tag is positioned from model offsets.
 * UpdateData picks the head tag, name tag or defense-point tag, and each Show method destroys the
 * other two before creating or refreshing its own. Both registered commands simply re-run
 * UpdateData while data is present.
 */
using Core;
using System;
using UnityEngine;

public class MapSpecialCell : CmdComponent
{                    
    [SerializeField]
    private BoxCollider box = null;    
    [SerializeField]
    SpriteRenderer spriteRenderer = null;    

    Camera mapCamera;
    /// <summary>
    /// At most one of these three tags exists at a time, and each is a child object of this cell or
    /// of a transform passed to it.
    /// </summary>
    MapSpecialCellHeadTag headTag;
    MapSpecialCellNameTag nameTag;
    MapSpecialCellDisplayDefensePointTag defensePointTag;

    protected override void Awake()
    {
        this.mapCamera = GameObject.Find("MapCamera").GetComponent<Camera>();
        // Registering these commands is what routes them to HandlerCmd below.
        this.RegistCmd(CMDDef.Map_GetMiracleInfo);
        this.RegistCmd(CMDDef.Map_UpdateDefensePoint);
    }

    private void Start()
    {               
    }

    /// <summary>
    /// 获取当前cell状态
    /// </summary>
    /// <returns></returns>
    public MapEnumManager.MapCellStateEnum GetState()
    {
        // Only Hole and SmallMiracle map directly; every other type value, including 6, falls
        // through to BMiracle.
        switch ((MapEnumManager.MapSpecialType)model.Type)
        {
            case MapEnumManager.MapSpecialType.Hole:
                return MapEnumManager.MapCellStateEnum.Hole;
            case MapEnumManager.MapSpecialType.SmallMiracle:
                return MapEnumManager.MapCellStateEnum.SMiracle;
            default:
                return MapEnumManager.MapCellStateEnum.BMiracle;
        }
    }

    private MapDataSpecial data;    
    /// <summary>
    /// 设置数据
    /// </summary>
    public MapDataSpecial Data
    {
        get { return data; }
        set 
        {
            data = value;
            // Reads model, so Model has to be set before Data or this line throws.
            data.SetName(model.Name);

            UpdateData();
        }
    }


    MapSpecialPositionModel model;
    /// <summary>
    /// 设置静态数据
    /// </summary>
    public MapSpecialPositionModel Model
    {
        get { return model; }
        set
        {
            model = value;
            UpdateModel();
        }
    }

    public void UpdateName()
    {
        if (nameTag != null)
        {
            // The translated key is "##" followed by NameID; this does nothing until ShowNameTag
            // has created the tag.
            nameTag.Text = Language.Trans("##" + model.NameID);
        }            
    }

    /// <summary>
    /// 静态数据
    /// </summary>
    void UpdateModel()
    {
        // Footprint in grid cells, 2 by 2 by default and 3 by 3 for type 6.
        int length = 2;
        int width = 2;

        //机关炮台
        if (model.Type == 6)
        {
            length = 3;
            width = 3;

            // One grid unit is 5 world units, and the 3 by 3 footprint starts one cell back on
            // both axes, so it is centred on the model cell. For X=10, Y=4 the corner is (45, 0.3,
            // 15) instead of (50, 0.3, 20).
            transform.localPosition = new Vector3(5 * (model.X - 1), 0.3f, 5 * (model.Y - 1));
        }
        else
        {
            transform.localPosition = new Vector3(5 * model.X, 0.3f, 5 * model.Y);
        }

        spriteRenderer.sprite = SpriteAtlasCache.Instance.GetSprite(model.MapIcon, "SpecialNpc");
        // The y of 0.01 lifts the icon just above the cell plane.
        spriteRenderer.transform.localPosition = new Vector3(model.OffestX, 0.01f, model.OffestZ);

        //比例
        box.transform.localPosition = new Vector3(2.5f * length, 0f, 2.5f * width);
        box.size = new Vector3(5 * length, 0.2f, 5 * width);
    }

    /// <summary>
    /// 动态数据
    /// </summary>
    void UpdateData()
    {
        // A held miracle that MapMiracleManager reports as not open gets the head tag. Any other
        // data shows the name tag while IsAttack is true and the defense tag otherwise.
        if (data != null && data.Type == MapDataSpecial.MapSpecialType.Miracle && data.IsHold && !MapMiracleManager.Instance.MiracleIsOpen(data))            
                ShowHeadTag();                        
        else
        {
            if (data.IsAttack)
                ShowNameTag(gameObject.transform);
            else
                ShowDefensePointTag(data);
        }
        
    }

    void ShowDefensePointTag(MapDataSpecial dataSpecial)
    {
        if (nameTag != null)
        {
            GameObject.Destroy(nameTag.gameObject);
            nameTag = null;
        }

        if (headTag != null)
        {
            GameObject.Destroy(headTag.gameObject);
            headTag = null;
        }

        // The tag is created and positioned only once; later calls just push the new
        // DefensivePoint into it.
        if (defensePointTag == null)
        {
            defensePointTag = MapSpecialCellDisplayDefensePointTag.Create(dataSpecial, transform);
            defensePointTag.transform.localPosition = new Vector3(model.OffestX, model.DefenseoffestY, model.OffestZ);
        }            
        else
            defensePointTag.UpdatePoint(dataSpecial.DefensivePoint);
            
    }

    void ShowHeadTag()
    {
        if (nameTag != null)
        {
            GameObject.Destroy(nameTag.gameObject);
            nameTag = null;
        }

        if (defensePointTag != null)
        {
            GameObject.Destroy(defensePointTag.gameObject);
            defensePointTag = null;
        }

        if (headTag == null)
        {
            headTag = MapSpecialCellHeadTag.Create(data);
            // Passing false keeps the local values, so the position set next is relative to this
            // cell.
            headTag.transform.SetParent(transform, false);
            headTag.transform.localPosition = new Vector3(model.OffestX, model.HeadoffestY, model.OffestZ);
        }
        // Runs on every refresh, not only on creation, so the names and time follow the latest
        // data.
        headTag.UpdateData( model.Name,data.MarshalName, data.LegionNick, data.NextTime);
    }

    void ShowNameTag(Transform t)
    {
        if (headTag != null)
        {
            GameObject.Destroy(headTag.gameObject);
            headTag = null;
        }

        if (defensePointTag != null)
        {
            GameObject.Destroy(defensePointTag.gameObject);
            defensePointTag = null;
        }

        if (nameTag == null)
        {
            nameTag = MapSpecialCellNameTag.Create();
            nameTag.transform.SetParent(t, false);
            nameTag.transform.localPosition = new Vector3(model.OffestX, model.NameoffestY, model.OffestZ);
        }

        // Uses the raw model.Name, whereas UpdateName shows the translated NameID.
        nameTag.Text = model.Name;
    }


    public static MapSpecialCell Create()
    {
        // The prefab is loaded synchronously with no parent, so the caller has to parent the cell
        // and then assign Model and Data.
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("OtherPrefabs/Map/MapSpecialCell.prefab", null, false);
        var cell = obj.GetComponent<MapSpecialCell>();
        return cell;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd.Equals(CMDDef.Map_UpdateDefensePoint) || cmd.Equals(CMDDef.Map_GetMiracleInfo))
        {
            // In Unity, this != null is false once the object is destroyed, so a command arriving
            // after destruction does nothing.
            if (data!=null && this!=null)
            {
                UpdateData();
            }
        }
    }
}

/*
 * List entry for a wanted-target type on the map. Create instantiates the prefab, sets
 * StorageIndex, which restores the saved level from local player data, and fills the icon and name
 * from the model; the cost comes from UpdateConsume. Clicking looks up the NPC for the type and
 * level, then either sends NetMapWanted and closes the wanted window or, when silver is short,
 * opens the silver source window with a tip.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using LitJson;

public class MapWantedItem : MonoBehaviour
{
    [SerializeField]
    private UIText name_Txt = null;
    [SerializeField]
    private UIText lv_Txt = null;
    [SerializeField]
    private UIImage icon_Img = null;
    [SerializeField]
    private UIText silver_Value = null;
    private MapWantedModel data;
    private int index;
    private int level;
    private int needConsume;
    private bool isCompleteGuidance;

    private int storageIndex;
    public int StorageIndex
    {
        set
        {
            storageIndex = value;
            // The index doubles as the local storage key; with no saved entry the level defaults
            // to 1, so a never-saved index shows Lv.1.
            JsonData jsonData = LocalUserData.Instance.GetPlayerJsonData(storageIndex.ToString());
            if (jsonData != null)
                Level = (int)jsonData;
            else
                Level = 1;
        }
        get { return storageIndex; }
    }

    void Awake()
    {
        base.gameObject.GetComponent<UIButton>().onClick.AddListener(GoToOnClick_1);
    }


    public void UpdateConsume(int consumeValue)
    {
        needConsume = consumeValue;
        // A zero or negative cost shows Free instead of a number.
        if (consumeValue > 0)
            silver_Value.text = consumeValue.ToString();
        else
            silver_Value.text = "Free";
    }
    private void SetData(MapWantedModel model)
    {
        data = model;
        icon_Img.sprite = SpriteAtlasCache.Instance.GetSprite(model.Icon, "Map_Terrain");
        icon_Img.SetNativeSize();
        name_Txt.text = data.Name;
    }

    public void GoToOnClick_1()
    {
        // If no NPC config matches this type and level, only a tip is shown and nothing is sent.
        MapNpcModel mapNpcModel = MapNpcFactory.GetIdByLevelAndType(data.Type, level);
        if (mapNpcModel != null)
        {
            // Equal silver is enough: a cost of 10 with 10 silver goes through.
            if (Player.Instance.Silver >= needConsume)
            {
                new NetMapWanted(mapNpcModel.Sid, needConsume).Exec();
                UIManager.Instance.CloseWindow(WINDOW_DEF.MapWantedWindow);
            }
            else
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.SourcePropWindow, SourcePropWindow.PageIndex.Silver);
                TipsCoontrol.Show(Language.Trans("##10666"));
            }

        }
        else
        {
            TipsCoontrol.Show(Language.Trans("##3079"));
        }

    }
    public static MapWantedItem Create(MapWantedModel model, int index, bool b)
    {
        Transform transform = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapWantedItem.prefab").transform;
        MapWantedItem mapWantedItem = transform.GetComponent<MapWantedItem>();
        // StorageIndex is set before SetData so the level label is filled from saved data when the
        // item appears.
        mapWantedItem.StorageIndex = index;
        mapWantedItem.isCompleteGuidance = b;
        mapWantedItem.SetData(model);
        return mapWantedItem;
    }

    public int Index
    {
        get { return index; }
        set
        {
            index = value;
        }
    }

    public int Level
    {
        get { return level; }
        set
        {
            level = value;
            lv_Txt.text = "Lv." + level;
        }
    }

    public MapWantedModel Data
    { get { return data; } }
}

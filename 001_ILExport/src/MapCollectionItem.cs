/*
 * Draws one row of the collection list, showing a saved location's name, its coordinates and an
 * underline. Create loads the row prefab, parents it under the given component's transform and
 * assigns Data, which fills the row. Its buttons open the edit window for the entry, send a
 * removal request, or close the folder window and move the map to the entry's coordinates.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using System;
using HotIL;
public class MapCollectionItem : MonoBehaviour
{
    [SerializeField]
    private UIImage icon_Img = null;
    //名称，id为name_Txt给定
    [SerializeField]
    private UIText name_Txt = null;
    //坐标，id为position_Txt给定
    [SerializeField]
    private UIText position_Txt = null;
    //下划线，id为line_Img给定
    [SerializeField]
    private UIImage line_Img = null;
    private String[] urlArray;

    private MapCollectInfo data = null;

    private void Awake()
    {
        // One sprite name per collection type, indexed by Type - 1. Type 1 uses the first name and
        // type 3 the third.
        urlArray = new string[]
        {
            "map_img_12",
            "map_img_14",
            "map_img_09"
        };
    }

    public static MapCollectionItem Create(Component transform, MapCollectInfo info)
    {
        GameObject NewThing = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapCollectionItem_Panel.prefab", null, false);
        MapCollectionItem item = NewThing.GetComponent<MapCollectionItem>();
        // Passing false keeps the prefab's local layout instead of its world position.
        item.transform.SetParent(transform.transform, false);
        // Assigning Data fills every field through the setter below. Awake must have filled
        // urlArray by then, because the setter reads it.
        item.Data = info;
        return item;
    }

    public void EditOnClick()
    {
        MapCollectManager.Instance.ShowCollectionWindow(data);
    }

    public void DeleteOnClick()
    {
        new NetMapRemoveCollect(data).Exec();
    }

    public void GoToPosition()
    {
        // The folder window is closed before the map moves to the saved X and Y.
        UIManager.Instance.CloseWindow(WINDOW_DEF.MapCollectionFolderWindow);
        MapManager.Instance.EnterMap(this.data.X, this.data.Y);
    }

    public MapCollectInfo Data
    {
        get { return data; }
        set
        {
            data = value;
            this.name_Txt.text = data.Name;
            this.position_Txt.text = Language.Trans("##3007", data.X, data.Y);
            this.icon_Img.sprite = ResourceManager.Instance.GetAsset<Sprite>(urlArray[data.Type - 1]);
            // The underline is 1 unit high and as wide as the coordinate text's preferred width,
            // so it follows the formatted length of the coordinates.
            this.line_Img.rectTransform.sizeDelta = new Vector2(position_Txt.preferredWidth, 1);
            this.icon_Img.gameObject.SetActive(false);
        }
    }
}

/*
 * Map legend row: Create instantiates the prefab, takes its MapSmallMapDetailItem component and
 * fills its icon and name from the given model.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MapSmallMapDetailItem : MonoBehaviour
{
    [SerializeField]
    private UIImage type_Img = null;
    [SerializeField]
    private UIText name_Txt = null;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void ShowData(MapSpecialTypeModel data)
    {
        type_Img.sprite = ResourceManager.Instance.GetAsset<Sprite>(data.TypeIcon);
        name_Txt.text = data.Name;
    }

    public static MapSmallMapDetailItem Create(MapSpecialTypeModel data)
    {
        // The prefab must carry this component on its root, since the returned reference comes
        // from GetComponent there.
        Transform item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapSmallMapDetailItem.prefab", null, false).transform;
        MapSmallMapDetailItem map = item.GetComponent<MapSmallMapDetailItem>();
        map.ShowData(data);
        return map;
    }
}

/*
 * Lists the player's marches as selectable menu items in a button group and forwards item clicks
 * through MarchClickEvent. Create sets the march type before Start runs UpdateItems. UpdateItems
 * sizes the item pool to the march count and binds each item to a route; only the Troops type
 * fills items.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class MapMarchFloatPanel : MonoBehaviour
{
    private List<MapMarchMenuItem> itemList;
    private Buttongroup buttonGroup = null;
    public Action<MapMarchMenuItem> MarchClickEvent;

    private MapEnumManager.MarchType marchType;

    void Awake()
    {
        itemList = new List<MapMarchMenuItem>();
        buttonGroup = GetComponent<Buttongroup>();
        // Subscribed once here; GroupEvent relays each group selection to MarchClickEvent.
        buttonGroup.listener += GroupEvent;
    }

    void Start()
    {
        UpdateItems();
    }

    public void UpdateItems()
    {
        switch (marchType)
        {
            case MapEnumManager.MarchType.Troops:
                List<PlayerRouteDataBase> marchList = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH).GetAllMarch();
                UpdateItemCount(marchList.Count);
                for (int i = 0; i < marchList.Count; i++)
                {
                    // Items hidden by an earlier shrink are reactivated here before they get new
                    // data.
                    itemList[i].gameObject.SetActive(true);
                    itemList[i].Data = marchList[i];
                }
                break;
            case MapEnumManager.MarchType.Scout:
                break;
            case MapEnumManager.MarchType.Transport:
                break;
            case MapEnumManager.MarchType.Doctor:
                break;
        }
    }

    private void UpdateItemCount(int valueCount)
    {
        // Grows by creating, parenting and registering new items, and shrinks by hiding surplus
        // items, which are kept for reuse. E.g. 3 items and 5 marches create items 3 and 4, while
        // 5 items and 2 marches hide items 2 to 4.
        if (valueCount > itemList.Count)
        {
            int differ = valueCount - itemList.Count;
            // Index continues from the items that already exist, so each item's index matches its position.
            for (byte i = 0; i < differ; i++)
            {
                MapMarchMenuItem item = MapMarchMenuItem.Create();
                item.transform.SetParent(transform, false);
                item.Index = (byte)itemList.Count;
                itemList.Add(item);
                buttonGroup.AddButton(item);
            }
        }
        else if (valueCount < itemList.Count)
        {
            int start = valueCount;
            for (int i = start; i < itemList.Count; i++)
            {
                itemList[i].gameObject.SetActive(false);
            }
        }
    }

    public MapMarchMenuItem GetItemById(int sid)
    {
        // Linear search over every pooled item by route Id; returns null when none matches.
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].Data.Id == sid)
            {
                return itemList[i];
            }
        }
        return null;
    }


    private void GroupEvent(RadioButton button)
    {
        // The cast gives null if the clicked button is not a MapMarchMenuItem, and nothing is
        // raised when no handler is attached.
        MarchClickEvent?.Invoke(button as MapMarchMenuItem);
    }

    public static MapMarchFloatPanel Create(MapEnumManager.MarchType type)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Map/MapMarchFloat_Panel.prefab");
        MapMarchFloatPanel panel = go.GetComponent<MapMarchFloatPanel>();
        panel.marchType = type;
        return panel;
    }

    private void OnDestroy()
    {
    }
}

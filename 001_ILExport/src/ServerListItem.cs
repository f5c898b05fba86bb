/*
 * Create loads the server-list row prefab synchronously and parents it under the given transform
 * with worldPositionStays false, so it takes the parent's layout. It then returns the row's
 * component.
 */
using UnityEngine;
using Core;
using UnityEngine.Events;
using UnityEngine.UI;

public class ServerListItem : MonoBehaviour
{
    [SerializeField] Text _serverName;
    [SerializeField] Text _serverPeople;
    [SerializeField] Text _isNew;
    [SerializeField] Clickable item;

    public static ServerListItem Create(Transform t)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/More/ServerListItem.prefab");
        ServerListItem item = go.GetComponent<ServerListItem>();
        item.transform.SetParent(t, false);
        return item;
    }

}

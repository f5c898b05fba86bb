/*
 * Map marker icon that remembers a map coordinate: Create instantiates the marker prefab, and
 * SetData loads the sprite by asset key and records x and y, which X and Y expose read-only.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MapSmallSign : MonoBehaviour
{
    [SerializeField]
    private UIImage icon = null;
    private float x;
    private float y;
    public float X
    {
        get { return x; }
    }
    public float Y
    {
        get { return y; }
    }
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public void SetData(string icon, float x, float y)
    {
        // The icon parameter is an asset key for ResourceManager and shadows the UIImage field,
        // hence this.icon.
        this.icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(icon);
        this.x = x;
        this.y = y;
    }

    public static MapSmallSign Create(string icon, float x, float y)
    {
        Transform transform = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapSmall_Sign.prefab").transform;
        MapSmallSign ms = transform.GetComponent<MapSmallSign>();
        ms.SetData(icon, x, y);
        return ms;
    }
}

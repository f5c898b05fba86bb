/*
 * Shows a cell's name as text over a background sprite. Create only instantiates the prefab
 * unparented, the caller parents and fills it, and the background is assigned later in Start.
 */
using Core;
using UnityEngine;

public class MapSpecialCellNameTag : MonoBehaviour
{
    [SerializeField]
    SpriteRenderer name_Bg = null;
    [SerializeField]
    TextMesh name_Txt = null;
   
    private void Start()
    {
        name_Bg.sprite = SpriteAtlasCache.Instance.GetSprite("MapTerrain_UI_5", "Map_Terrain");
    }

    public string Text
    {
        // Write-only, and it passes the value straight to the text mesh.
        set { name_Txt.text = value; }
    }
    public static MapSpecialCellNameTag Create()
    {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("OtherPrefabs/Map/MapSpecialCellName.prefab", null, false);
        var com = obj.GetComponent<MapSpecialCellNameTag>();
        return com;
    }
}

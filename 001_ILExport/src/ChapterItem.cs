/*
 * Places one 256x256 map tile on a UI canvas from its data: assigning Data moves the tile to its
 * grid Index, names it and loads its terrain sprite.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 地图项
/// </summary>
public class ChapterItem : MonoBehaviour
{
    public const int Width = 256;
    public const int Height = 256;
    [SerializeField]
    protected Image texture;
    protected ChapterItemData m_data;
    protected virtual void Awake()
    {
        RectTransform rect = transform as RectTransform;
        // Anchors and pivot at the lower-left make anchoredPosition the tile's bottom-left corner,
        // so Index (2,3) lands at (512, 768).
        rect.anchorMin = rect.anchorMax = rect.pivot = new Vector2(0, 0);
    }

    public ChapterItemData Data
    {
        get { return m_data; }
        set
        {
            m_data = value;
            UpdateDisplay();
        }
    }

    public void UpdateDisplay()
    {
        Vector2Int pos = m_data.Index;
        Vector2 canvasPos = new Vector2()
        {
            x = pos.x * Width,
            y = pos.y * Height
        };

        (transform as RectTransform).anchoredPosition = canvasPos;
        name = string.Format("x:{0} y:{1}", pos.x, pos.y);
        texture.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_data.terrain);
        texture.SetNativeSize();
    }

    public static ChapterItem Create(Transform parent)
    {
        // Loads the prefab synchronously and parents it without keeping its world position; the
        // tile stays where the prefab put it until Data is assigned.
        GameObject g = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/ChapterScene/ChapterItem.prefab");
        g.transform.SetParent(parent, false);
        ChapterItem item = g.GetComponent<ChapterItem>();
        return item;
    }
}

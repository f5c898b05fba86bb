/*
 * Legend panel for the small map, created by Show from a prefab under a given parent. On Start it
 * adds one MapSmallMapDetailItem per MapSpecialTypeModel config to the content panel and plays a
 * short pop animation on the background. Closing destroys the object, and OnDestroy kills tweens
 * targeting that background.
 */
using Core;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapSmallMapDetailsWindow : MonoBehaviour
{
    [SerializeField]
    private RectTransform content_panel = null;
    [SerializeField]
    private RectTransform content_Bg = null;
    private void Awake()
    {
    }

    private void Start()
    {
        Init();
        Sequence sequence = DOTween.Sequence();
        // Targeting content_Bg lets the DOKill in OnDestroy stop this sequence if the window
        // closes mid-animation.
        sequence.SetTarget(content_Bg);
        // Scales up to 1.2 over 0.2 s, then back to 1 over another 0.2 s.
        sequence.Append(content_Bg.DOScale(1.2f, 0.2f));
        sequence.Append(content_Bg.DOScale(1, 0.2f));
    }

    private void Init()
    {
        Dictionary<ushort, MapSpecialTypeModel> configs = BaseConfig<MapSpecialTypeModel, MapSpecialTypeFactory>.GetConfigs();

        foreach (MapSpecialTypeModel item in configs.Values)
        {
            MapSmallMapDetailItem mapSmallMapDetailItem = MapSmallMapDetailItem.Create(item);
            mapSmallMapDetailItem.transform.SetParent(this.content_panel, false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void Show(Transform parent)
    {
        // A null parent creates nothing.
        if (parent == null)
            return;
        Transform transform = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapSmallMapDetailsWindow.prefab").transform;
        transform.SetParent(parent, false);
        MapSmallMapDetailItem item = transform.GetComponent<MapSmallMapDetailItem>();
    }
    public void OnCloseClick()
    {
        Destroy(this.gameObject);
    }

    private void OnDestroy()
    {
        content_Bg.DOKill();
    }
}

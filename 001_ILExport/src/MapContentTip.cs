/*
 * Shows a short text hint on the map as one shared instance that pops open, stays briefly and then
 * destroys itself; Show creates it when needed and restarts its animation on every call.
 */
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

class MapContentTip : MonoBehaviour
{
    [SerializeField]
    private UIText textContent = null;


    private RectTransform rectTransfom;
    /// <summary>
    /// Shared across calls to Show and cleared by the closing callback, so the next Show
    /// instantiates a fresh prefab.
    /// </summary>
    private static MapContentTip instance;
    private Sequence sequence;

    void Awake()
    {
        rectTransfom = transform as RectTransform;
    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void SetText(string text)
    {
        textContent.text = text;
        var preferred = textContent.preferredHeight;
        var size = rectTransfom.sizeDelta;
        // The height follows the text plus 40 units of padding, e.g. a preferred height of 60
        // gives 100.
        size.y = preferred + 40;
        rectTransfom.sizeDelta = size;
    }

    public static void Show(string text)
    {
        if (instance == null)
        {
            var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Map/MapContentTip.prefab");
            instance = go.GetComponent<MapContentTip>();
            go.transform.SetParent(UIManager.Instance.HintRoot, false);
        }

        // Killing without completing drops the pending destroy callback, so a repeated Show reuses
        // the live tip instead of destroying it.
        if (instance.sequence != null) instance.sequence.Kill(false); 

        instance.sequence = DOTween.Sequence();
        var scale = instance.rectTransfom.localScale;
        scale.y = 0;
        instance.rectTransfom.localScale = scale;
        instance.sequence.Append(instance.rectTransfom.DOScaleY(1, 0.2f));
        instance.sequence.AppendInterval(2.0f);
        instance.sequence.Append(instance.rectTransfom.DOScale(0, 0.2f));
        instance.sequence.AppendCallback(() =>
        {
            Destroy(instance.gameObject);
            instance = null;
        });
        instance.SetText(text);
    }
}

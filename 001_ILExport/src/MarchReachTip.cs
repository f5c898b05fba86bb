/*
 * Shows one title-and-info tip at a time through a static instance, so repeated Show calls reuse
 * the same object. Show creates the tip under the hint root when none exists, sets its texts and
 * restarts a DOTween sequence: fade in for 0.5 s, hold for 3 s, fade out for 0.5 s, then destroy.
 * A click replaces that sequence with a 0.5 s fade out that ends in the same teardown.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using DG.Tweening;

class MarchReachTip : MonoBehaviour
{
    [SerializeField]
    private UIText title_Txt = null;
    [SerializeField]
    private UIText info_Text = null;
    [SerializeField]
    private CanvasGroup canvasGroup = null;

    private static MarchReachTip instance;
    Sequence sequence;

    #region 系统接口
    private void Awake()
    {
    }

    private void Start()
    {
    }
    private void Update()
    {

    }
    #endregion

    public void SetTextInfo(string title, string info)
    {
        title_Txt.text = title;
        info_Text.text = info;
    }

    public void CurrentOnClick()
    {
        // Kill(false) stops the running sequence without completing it, so its end callback does
        // not fire as well.
        if (sequence != null)
            sequence.Kill(false);
        instance.sequence = DOTween.Sequence();
        instance.sequence.Append(canvasGroup.DOFade(0f, 0.5f));
        instance.sequence.AppendCallback(() => {
            ActionOver();
        });
    }

    void ActionOver()
    {
        // Clearing the static reference makes the next Show build a new object.
        instance = null;
        Destroy(gameObject);
    }
    void ActionStart()
    {
        if (sequence != null)
            sequence.Kill(false);
        // Alpha is reset so every Show fades in from invisible, even when an earlier fade stopped
        // partway.
        canvasGroup.alpha = 0f;
        instance.sequence = DOTween.Sequence();
        instance.sequence.Append(canvasGroup.DOFade(1f, 0.5f));
        instance.sequence.AppendInterval(3f);
        instance.sequence.Append(canvasGroup.DOFade(0f, 0.5f));
        instance.sequence.AppendCallback(() => {
            ActionOver();
        });

    }


    public static void Show(string title, string info)
    {
        if (instance == null)
        {
            var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/MainScene/MarchReachTip.prefab");
            instance = go.GetComponent<MarchReachTip>();
            // Passing false keeps the prefab's local layout values instead of its world position.
            go.transform.SetParent(UIManager.Instance.HintRoot, false);
        }
        instance.SetTextInfo(title, info);
        instance.ActionStart();
    }
}

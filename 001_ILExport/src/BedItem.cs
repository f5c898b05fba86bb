/*
 * Shows one hospital bed row for a soldier type: icon, name, level, a treat count out of a
 * maximum, and a slider set to count divided by maximum. Create instantiates the prefab, assigns
 * the soldier, wires or strips input, then calls UpdateDisplay. In the editable form, slider and
 * plus/minus changes update Pair and pass that same Pair to a callback. IsTreating drives a
 * blinking warning marker.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class BedItem : MonoBehaviour
{
    [SerializeField]
    private Image headImg = null;
    [SerializeField]
    private Text nameTxt = null;
    [SerializeField]
    private Text levelTxt = null;
    [SerializeField]
    private Text treatCountTxt = null;
    [SerializeField]
    private UIButton reduceBtn = null;
    [SerializeField]
    private UIButton addBtn = null;
    [SerializeField]
    private Slider slider = null;
    [SerializeField]
    private UIImage sliderBackground = null;
    [SerializeField]
    private GameObject treatWraningObj = null;

    private CallBack<Pair<ushort, int>> _callBack;
    /// <summary>
    /// Key is the soldier Sid and Value the chosen count. Pair is changed in place, so whoever
    /// holds the reference sees later changes.
    /// </summary>
    public Pair<ushort, int> Pair { private set; get; }
    private int maxCount;
    private Soldier _soldier;
    private bool _isTreating = false;

    public Soldier Soldier
    {
        set
        {
            _soldier = value;
        }
        get
        {
            return _soldier;
        }
    }
    private CanvasGroup canvasGroup;
    /// <summary>
    /// The setter may run right after Create, before Start, so it fetches the CanvasGroup itself
    /// and resets alpha to 0. It then starts the blink loop or hides the marker.
    /// </summary>
    public bool IsTreating
    {
        set
        {
            _isTreating = value;
            canvasGroup = treatWraningObj.GetComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
            Twinkle(1);
        }
        get
        {
            return _isTreating;
        }
    }
    private void Start()
    {
        canvasGroup = treatWraningObj.GetComponent<CanvasGroup>();
        canvasGroup.alpha = 0;
    }

    /// <summary>
    /// Listeners are cleared first so repeated calls never stack handlers. Passing false leaves a
    /// display-only row whose slider background ignores raycasts.
    /// </summary>
    private void InitListen(bool isListenSlider)
    {
        slider.onValueChanged.RemoveAllListeners();
        reduceBtn.onClick.RemoveAllListeners();
        addBtn.onClick.RemoveAllListeners();
        if (isListenSlider)
        {
            slider.onValueChanged.AddListener(SliderChangedHandler);
            reduceBtn.onClick.AddListener(Onclick_Reducebtn);
            addBtn.onClick.AddListener(Onclick_Addbtn);
        }
        sliderBackground.raycastTarget = isListenSlider;
    }

    public void UpdateDisplay(int treatCount, int totalCount)
    {
        maxCount = totalCount;
        headImg.sprite = ResourceManager.Instance.GetAsset<Sprite>(_soldier.icon);
        nameTxt.text = _soldier.Name;
        Pair = new Pair<ushort, int>(_soldier.Sid, treatCount);
        levelTxt.text = Language.Trans("##14049", _soldier.t_level);
        treatCountTxt.text = Language.Trans("##14048", Pair.Value,maxCount);

        // Writing slider.value raises onValueChanged when the value changes, so on editable rows
        // this also runs SliderChangedHandler and the callback. The plus and minus buttons reach
        // the text and callback the same way.
        slider.value = (float)treatCount / (float)maxCount;
    }
    private void Onclick_Addbtn()
    {
        if (Pair.Value < maxCount)
        {
            Pair.Value += 1;
            slider.value = (float)Pair.Value / (float)maxCount;
        }
    }
    private void Onclick_Reducebtn()
    {
        if (Pair.Value > 0)
        {
            Pair.Value -= 1;
            slider.value = (float)Pair.Value / (float)maxCount;
        }
    }
    void SliderChangedHandler(float value)
    {
        // Rounds to the nearest count: 0.34 of 10 gives 3.4 + 0.5 = 3.9, which truncates to 3.
        // Negatives clamp to 0.
        int count = (int)(value * maxCount + 0.5f);
        count = count < 0 ? 0 : count;
        Pair.Value = count;
        treatCountTxt.text = Language.Trans("##14048", Pair.Value,maxCount);
        _callBack?.Invoke(Pair);
    }

    /// <summary>
    /// 伤兵闪烁
    /// </summary>
    /// <param name="endAlpha"></param>
    private void Twinkle(int endAlpha)
    {
        // Each 0.5 s fade calls Twinkle with the opposite target when it completes, so alpha
        // alternates 1, 0, 1. Once IsTreating is false, the next step hides the marker instead.
        if (IsTreating)
        {
            canvasGroup.DOFade(endAlpha, 0.5f).OnComplete(() =>
            {
                if (endAlpha == 1) {
                    Twinkle(0);
                }
                else {
                    Twinkle(1);
                }                
            });
        }
        else
        {
            treatWraningObj.SetActive(false);
        }
    }


    public static BedItem Create(Soldier soldier, Transform parentTf, CallBack<Pair<ushort, int>> callBack, int treatCount = 0)
    {
        var bedItem = CreateObj(parentTf);
        bedItem.Soldier = soldier;
        // UpdateDisplay runs after _callBack is set, so its slider write can already report the
        // starting count.
        bedItem.InitListen(true);
        bedItem._callBack = callBack;
        bedItem.UpdateDisplay(treatCount, soldier.Count);
        return bedItem;
    }
    public static BedItem Create(Soldier soldier, Transform parentTf, int treatCount, int totalCount)
    {
        var bedItem = CreateObj(parentTf);
        bedItem.Soldier = soldier;
        bedItem.InitListen(false);
        bedItem.UpdateDisplay(treatCount, totalCount);
        return bedItem;
    }

    private static BedItem CreateObj(Transform parentTf)
    {
        // SetParent with false keeps the prefab's local layout under the new parent.
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hospital/BedItem.prefab", null, false);
        go.transform.SetParent(parentTf, false);
        BedItem bedItem = go.GetComponent<BedItem>();
        return bedItem;
    }
}

/*
 * Shows one soldier row with a slider, plus and minus buttons, and a "chosen of total" label. Pair
 * holds the soldier Sid and the chosen count. The buttons change Pair.Value and move the slider,
 * and the slider handler rounds the position back to a count, updates the label and sends Pair to
 * the callback. Create builds a new row from the prefab, while InitItem reuses an existing one.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
public class TentSmallItem : MonoBehaviour
{
    CallBack<Pair<ushort, int>> _callBack;


    [SerializeField]
    Image headImg = null;

    [SerializeField]
    Text nameTxt = null;

    [SerializeField]
    Text levelTxt = null;

    [SerializeField]
    Text treatCountTxt = null;

    [SerializeField]
    UIButton reduceBtn = null;

    [SerializeField]
    UIButton addBtn = null;

    [SerializeField]
    Slider slider = null;

    /// <summary>
    /// Pair.Value++ compiles only because Pair is a reference type, so every callback receives this
    /// same object, which later changes keep updating.
    /// </summary>
    public Pair<ushort, int> Pair { private set; get; }

    int maxCount;

    Soldier _soldier;

    bool _isListen = true;

    public Soldier Soldier
    {
        set
        {
            _soldier = value;
        }
        get { return _soldier; }
    }

    public bool IsListen
    {
        set
        {
            _isListen = value;
            InitListen(_isListen);
        }
        get {
            return _isListen;
            }
    }

    /// <summary>
    /// All listeners are removed first so that repeated InitItem calls do not stack handlers.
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
    }

    public void UpdateDisplay(int treatCount, int totalCount)
    {
        maxCount = totalCount;

        headImg.sprite = ResourceManager.Instance.GetAsset<Sprite>(_soldier.icon);

        nameTxt.text = _soldier.Name;

        Pair = new Pair<ushort, int>(_soldier.Sid, treatCount);

        levelTxt.text = Language.Trans("##14049", _soldier.t_level);

        treatCountTxt.text = Language.Trans("##14048", Pair.Value, maxCount);

        // The slider position is treated as the fraction of maxCount chosen, which
        // SliderChangedHandler turns back into a count.
        slider.value = (float)treatCount / maxCount;
    }

    private void Onclick_Addbtn()
    {
        if (Pair.Value < maxCount)
        {
            Pair.Value++;
            // Setting the slider fires onValueChanged when the value changes, so
            // SliderChangedHandler updates the label and invokes the callback.
            slider.value = (float)Pair.Value / maxCount;
        }
    }

    private void Onclick_Reducebtn()
    {
        if(Pair.Value>0)
        {
            Pair.Value--;
            slider.value =(float) Pair.Value /maxCount;
        }
    }

    private void SliderChangedHandler(float value)
    {
        // Rounds to the nearest count. With maxCount 8 and value 0.375, 0.375*8+0.5 = 3.5, which
        // truncates to 3.
        int count = (int)(value * maxCount + 0.5f);
        count = count < 0 ? 0 : count;

        Pair.Value = count;

        treatCountTxt.text = Language.Trans("##14048", Pair.Value, maxCount);

        _callBack?.Invoke(Pair);
    }

    public static TentSmallItem Create(Soldier soldier, Transform parentTf, CallBack<Pair<ushort, int>> callBack, int treatCount = 0)
    {
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hospital/TentSamllItem.prefab", null, false);

        obj.transform.SetParent(parentTf, false);

        TentSmallItem item = obj.GetComponent<TentSmallItem>();

        item.Soldier = soldier;

        item.UpdateDisplay(treatCount, soldier.Count);

        item.IsListen = true;

        item._callBack = callBack;

        return item;
    }

    /// <summary>
    /// Same setup as Create, but on a row that already exists, such as a slot in TentPopItem.
    /// </summary>
    public TentSmallItem InitItem(Soldier soldier, CallBack<Pair<ushort,int>> callBack, int treatCount = 0)
    {
        Soldier = soldier;

        UpdateDisplay(treatCount, soldier.Count);

        IsListen = true;

        _callBack = callBack;

        return this;
    }

}

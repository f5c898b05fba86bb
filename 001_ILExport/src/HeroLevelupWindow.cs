/*
 * Shows a hero's level, experience, stars and level stats, and lets the player raise the hero by
 * using an owned prop in a chosen quantity or, when none is owned, by buying it with gold.
 * SetInitParams supplies the hero, and Start plus the PlayerLogin and Hero_InfoUpdate commands
 * call UpdateInfo, which refreshes the view and re-selects a prop through PropClick. PropClick
 * sets the shared count and max, and the add, minus, slider and input handlers keep count, slider
 * fraction and input text in step. The use and coin buttons send upgrade requests with the
 * selected prop and count unless the hero is in battle.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using System.Collections.Generic;

public class HeroLevelupWindow : UIWindow
{
    #region 全局变量
    [SerializeField]
    protected Image heroHead = null;
    [SerializeField]
    protected Text heroName = null;
    [SerializeField]
    protected Text heroLevel = null;
    [SerializeField]
    protected Text HeroExp = null;
    [SerializeField]
    protected ScrollRect infoScroll = null;
    [SerializeField]
    protected ProgressBar heroExpBar = null;
    [SerializeField]
    protected List<Image> stars;
    [SerializeField]
    protected RectTransform propsGroup = null;
    [SerializeField]
    protected Core.UIButton useBtn;
    [SerializeField]
    protected Core.UIButton coinBtn = null;
    [SerializeField]
    protected Slider slider;
    [SerializeField]
    protected Button addBtn;
    [SerializeField]
    protected Button minusBtn;
    [SerializeField]
    protected InputField inputText;
    [SerializeField]
    protected RectTransform m_selectFram = null;
    [SerializeField]
    protected Animation m_levelanima;
    [SerializeField]
    protected Image barImg;

    /// <summary>
    /// Set only by PropClick and read by the slider handler and both request buttons, so those need
    /// a selection to exist.
    /// </summary>
    private Prop selectProp = null;
    private Hero hero = null;
    /// <summary>
    /// UpdateInfo plays the level-up animation only when hero.Level exceeds this, then stores the
    /// new level.
    /// </summary>
    private int herolevel = 0;
    /// <summary>
    /// Null until the first UpdateInfo builds the items; later calls only rebind them, and
    /// properityItems works the same way.
    /// </summary>
    private List<PropItem> propItems = null;
    private List<HeroPropertyItem> properityItems = null;
    private int count = 0;
    /// <summary>
    /// Stays 999 until PropClick replaces it with the owned count or with how many props the gold
    /// can buy, capped at 999.
    /// </summary>
    private int max = 999;
    #endregion

    #region UGUI回调
    protected override void Awake()
    {
        base.Awake();
        this.backButton.onClick.AddListener(this.Close);
        useBtn.onClick.AddListener(UpgradeButtonClick);
        coinBtn.onClick.AddListener(CoinButtonHandler);
        addBtn.onClick.AddListener(OnClickAddBtn);
        minusBtn.onClick.AddListener(OnClickMinusBtn);
        // This listener rewrites count whenever slider.value changes, including the assignments
        // made by the add, minus, SetSliderValue and PropClick code.
        this.slider.onValueChanged.AddListener(SliderChangedHandler);

        (barImg.transform as RectTransform).anchoredPosition = new Vector2(0,0);

        (coinBtn.transform as RectTransform).anchoredPosition = (useBtn.transform as RectTransform).anchoredPosition;
        (coinBtn.transform.Find("Price") as RectTransform).anchoredPosition = new Vector2(10,5);
        (coinBtn.transform.Find("TipTxt") as RectTransform).anchoredPosition = new Vector2(0,-45);
        (coinBtn.transform.Find("Price").Find("Image") as RectTransform).anchoredPosition = new Vector2(0,0);

        // Both PlayerLogin and Hero_InfoUpdate are handled in HandlerCmd; Native_KeyDown_Back
        // reaches only base.HandlerCmd.
        this.RegistCmd("PlayerLogin");
        this.RegistCmd("Hero_InfoUpdate");
        this.RegistCmd("Native_KeyDown_Back");
    }

    /// <summary>
    /// Count 3 of max 8 becomes 4 with slider 0.5, and the slider event rounds 0.5*8 back to 4.
    /// </summary>
    private void OnClickAddBtn()
    {
        if (count < max)
        {
            count += 1;
            slider.value = (float)count / (float)max;
            inputText.text = count.ToString();
        }
    }

    private void OnClickMinusBtn()
    {
        if (count > 1)
        {
            count -= 1;
            slider.value = (float)count / (float)max;
            inputText.text = count.ToString();
        }
    }

    /// <summary>
    /// Ignores its argument and reads the field directly; empty text counts as 1 and the value is
    /// clamped to 1..max, e.g. 2000 with max 999 becomes 999. Text that is not an integer makes
    /// int.Parse throw.
    /// </summary>
    public void InputFieldEndEditor(string text)
    {
        string tempText = inputText.text;
        if (string.IsNullOrEmpty(tempText))
            tempText = "1";
        int num = int.Parse(tempText);
        num = Mathf.Clamp(num, 1, max);
        inputText.text = num.ToString();
        SetSliderValue(num);
    }

    private void SetSliderValue(int value)
    {
        // This branch writes 1 to count, whether or not the slider's change event fires.
        if (value <= 1)
        {
            count = 1;
            slider.value = 0;
        }
        else if (value >= max)
        {
            count = max;
            slider.value = 1;
        }
        else
        {
            count = value; 
            // Maps the range 2..max-1 onto the slider fraction; with max 10 and value 5 this gives
            // 5/10 = 0.5.
            slider.value = count / (float)max;
        }
    }

    /// <summary>
    /// Rounds the fraction back to a whole count with 1 as the floor: with max 7, v 0.5 gives
    /// (int)(3.5 + 0.5) = 4 and v 0 gives 1. The coin button then shows count times the unit price.
    /// </summary>
    private void SliderChangedHandler(float v)
    {
        inputText.text = count.ToString();

        count = (int)(v * max + 0.5f);
        if (count < 1)
            count = 1;
        inputText.text = count.ToString();

        coinBtn.Text = (count * selectProp.coin).ToString("###,###");
    }

    #endregion

    #region Public方法

    /// <summary>
    /// UpdateInfo reads hero, so SetInitParams must have supplied it before Start runs.
    /// </summary>
    protected override void Start()
    {
        UpdateInfo();
    }

    void AnimaComplete(float t)
    {
        m_levelanima.gameObject.SetActive(false);

    }

    private void UpdateInfo()
    {

        // Runs only when the level rose, e.g. 4 to 5; Stop before Play restarts the clip, and
        // AnimaComplete hides it after 0.35 s.
        if (hero.Level > herolevel)
        {
            StopAllTime();
            herolevel = hero.Level;
            m_levelanima.Stop();
            m_levelanima.gameObject.SetActive(true);
            m_levelanima.Play();
            this.DelayTime(0.35f, AnimaComplete);
        }
       
        // At max level the use button stays visible but gray and not a raycast target, so it gets
        // no clicks.
        if (hero.IsMax())
        {
            coinBtn.gameObject.SetActive(false);
            useBtn.gameObject.SetActive(true);
            useBtn.SetGray(true);
            useBtn.GetComponent<UIImage>().raycastTarget = false;  
            heroExpBar.Percent = 1;
            HeroExp.text = Language.Trans("##1303");
        }
        else
        {
            // Bar fraction is current over required experience, e.g. 250 of 1000 gives 0.25; the
            // current amount is N0-formatted except when it is 0.
            heroExpBar.Percent = hero.Exp / (float)hero.GetLevelUPExp();
            if (hero.Exp == 0)
            {
                HeroExp.text = Language.Trans("##10055", new object[] { hero.Exp, hero.GetLevelUPExp().ToString("N0") });
            }
            else
            {
                HeroExp.text = Language.Trans("##10055", new object[] { hero.Exp.ToString("N0"), hero.GetLevelUPExp().ToString("N0") });
            }
        }
        heroName.text = hero.Name;
        heroLevel.text = Language.Trans("##10012", new object[] { hero.Level });
        heroHead.sprite = ResourceManager.Instance.GetAsset<Sprite>(hero.t_headIcon);
        // Only turns stars on, never off, so stars needs at least t_Rating entries.
        for (int i = 0; i < hero.t_Rating; i++)
        {
            stars[i].gameObject.SetActive(true);
        }

        List<StatusProperty> statusList = hero.GetLevelStatus();
        bool isEven = true;
        // On first build rows alternate backgrounds starting with enabled; later refreshes rebind
        // by index, assuming the status list has not grown.
        if (properityItems == null)
        {
            properityItems = new List<HeroPropertyItem>();
            for (int i = 0; i < statusList.Count; i++)
            {
                HeroPropertyItem item = HeroPropertyItem.Create(statusList[i]);
                item.EnableBackground(isEven);
                isEven = !isEven;
                item.transform.SetParent(infoScroll.content.transform, false);
                item.transform.SetAsLastSibling();
                properityItems.Add(item);
            }
        }
        else
        {
            for (int i = 0; i < statusList.Count; i++)
            {
                properityItems[i].Property = statusList[i];
            }
        }

        int[] propSids = CommonConfig.CreateEntity(14).Datas;
        if (propItems == null)
        {
            Prop firstHasNumProp = null;
            propItems = new List<PropItem>(propSids.Length);
            for (ushort i = 0; i < propSids.Length; i++)
            {
                Prop prop = Player.Instance.PropMgr.GetProp((ushort)propSids[i]);
                PropItem item = PropItem.Create(prop);
                item.transform.localScale = new Vector3(0.7f, 0.7f, 1);
                item.transform.SetParent(propsGroup, false);
                item.ClickListener = PropClick;
                propItems.Add(item);
                // The first owned prop becomes the default selection; if none is owned, the first
                // id is selected.
                if (prop.Count > 0 && firstHasNumProp == null)
                {
                    firstHasNumProp = prop;
                }
            }
            // The rebuild comes before PropClick so the selected item already has its laid-out
            // position when m_selectFram is placed from it.
            LayoutRebuilder.ForceRebuildLayoutImmediate(propsGroup);
            PropClick(firstHasNumProp ?? Player.Instance.PropMgr.GetProp((ushort)propSids[0]));
        }
        else
        {
            // Rebinds up to the shorter of the two lists and keeps the previous selection.
            for (int i = 0; i < propItems.Count && i < propSids.Length; i++)
            {
                propItems[i].Prop = Player.Instance.PropMgr.GetProp((ushort)propSids[i]);
            }
            PropClick(selectProp);
        }
    }
    #endregion

    #region 私有方法

    /// <summary>
    /// 使用道具按钮回调
    /// </summary>
    private void UpgradeButtonClick()
    {
        // A hero in battle cannot be upgraded; a tip is shown and no request is sent.
        if (hero.IsBattle())
        {
            TipsCoontrol.Show(Language.Trans("##1393"), 24);
            return;
        }
        RqtHeroUpgrade rqt = new RqtHeroUpgrade(hero, selectProp, count);
        rqt.Exec();
    }

    /// <summary>
    /// 金币激活按钮回调
    /// </summary>
    private void CoinButtonHandler()
    {
        if (hero.IsBattle())
        {
            TipsCoontrol.Show(Language.Trans("##1393"), 24);
            return;
        }
        // CheckCoin is given the price of one prop; the gold request carries count.
        if (PrompTools.CheckCoin(selectProp.coin))
        {
            RqtHeroGlodUpgrade rqt = new RqtHeroGlodUpgrade(hero, selectProp, count);
            rqt.Exec();
        }

    }

    /// <summary>
    /// 道具点击回调
    /// </summary>
    /// <param name="prop">选中的道具对象</param>
    private void PropClick(Prop prop)
    {
        // Items are matched by Sid, not by reference, to place the selection frame.
        selectProp = prop;
        for (int i = 0, isize = propItems.Count; i < isize; i++)
        {
            if (propItems[i].Prop.Sid == prop.Sid)
            {
                RelativeCoord.SuperRelative(m_selectFram, propItems[i].transform as RectTransform);
                break;
            }
        }
        // At max level the quantity controls are hidden and count and max keep their old values.
        if (hero.IsMax())
        {
            slider.transform.parent.gameObject.SetActive(false);
            inputText.transform.parent.gameObject.SetActive(false);
            return;
        }
        // Owned props default to using them all: 7 owned gives count 7, max 7, slider 1.
        count = prop.Count;
        max = count;
        // Re-enabled here because an earlier selection with no stock and no price may have
        // disabled it.
        useBtn.enabled = true;
        useBtn.SetGray(false);
        if (selectProp.Count < 1)
        {
            // No stock and no price means the prop can be neither used nor bought, so the controls
            // are hidden.
            if (selectProp.coin == 0)
            {
                coinBtn.gameObject.SetActive(false);
                useBtn.gameObject.SetActive(true);
                useBtn.enabled = false;
                useBtn.SetGray(true);

                slider.transform.parent.gameObject.SetActive(false);
                inputText.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                inputText.text = count.ToString();
                slider.value = count / (float)max;
                count = 1;
                // Buying starts at 1: gold 5000 at price 300 allows 16, gold 1,000,000 at price
                // 100 is capped to 999.
                max = Player.Instance.Gold / prop.coin;
                max = Mathf.Clamp(max, 0, 999);
                useBtn.gameObject.SetActive(false);
                coinBtn.gameObject.SetActive(true);
                coinBtn.Text = selectProp.coin.ToString("N0");


                slider.transform.parent.gameObject.SetActive(true);
                inputText.transform.parent.gameObject.SetActive(true);
            }
        }
        else
        {
            useBtn.gameObject.SetActive(true);
            coinBtn.gameObject.SetActive(false);
            slider.transform.parent.gameObject.SetActive(true);
            inputText.transform.parent.gameObject.SetActive(true);
        }

        slider.value = count / (float)max;
        inputText.text = count.ToString();
    }
    #endregion

    #region 接口实现
    public override void SetInitParams(params object[] args)
    {
        // Expects a Hero first; herolevel starts at its level so opening the window plays no
        // level-up animation.
        hero = args[0] as Hero;
        herolevel = hero.Level;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            case "PlayerLogin":
                // Looks the hero up again by Sid so the window reads the Hero the manager now
                // holds.
                hero = Player.Instance.HeroMgr.GetHero(hero.Sid);
                UpdateInfo();
                break;
            case "Hero_InfoUpdate":
                UpdateInfo();
                break;
        }
    }
    #endregion
}

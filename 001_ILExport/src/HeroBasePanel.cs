/*
 * Shows the player's heroes as swipeable pages, with the selected hero's equipment slots and
 * experience bar below them. Start wires the buttons and page events, builds one page per hero
 * through UpdateDisplay, and only then sets isInit so the Hero setter can trigger redraws. Page
 * changes, the Hero_InfoUpdate and PlayerLogin commands, and the Hero setter all end in
 * UpdateInfo. UpdateInfo reports the current hero through ChangeHeroListener so an owning window
 * can follow the swipes.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroBasePanel : CmdComponent
{
    [SerializeField]
    protected List<HeroEquipItem> equips = null;
    [SerializeField]
    protected Text heroExpTxt = null;
    [SerializeField]
    protected ProgressBar heroExpBar = null;
    [SerializeField]
    protected Button upgradBtn = null;
    [SerializeField]
    protected PageController m_pageview = null;
    [SerializeField]
    protected Button m_liftBtn = null;
    [SerializeField]
    protected Button m_rigthBtn = null;

    private List<Hero> myHeros;
    private List<HeroPostItem> heroItems;
    /// <summary>
    /// The hero whose slots and experience are shown; set from outside or by swiping to a page.
    /// </summary>
    private Hero m_hero;
    private Action<Hero> changeHeroListener;
    /// <summary>
    /// False until Start has built the pages, so Hero assignments made before that only store the
    /// value.
    /// </summary>
    private bool isInit = false;

    public Hero Hero
    {
        get { return m_hero; }
        set
        {
            m_hero = value;
            if (m_hero != null && isInit)
            {
                UpdateDisplay();
            }
        }
    }

    public Action<Hero> ChangeHeroListener
    {
        get { return changeHeroListener; }
        // Removing before adding keeps a delegate assigned twice from being subscribed twice; a
        // different delegate is added alongside, not in place of, the earlier ones.
        set
        {
            changeHeroListener -= value;
            changeHeroListener += value;
        }
    }

    private void Start()
    {
        this.RegistCmd("PlayerLogin");
        this.RegistCmd("Hero_InfoUpdate");
        upgradBtn.onClick.AddListener(OnClickUpgradingWindow);
        m_liftBtn.onClick.AddListener(m_pageview.PageForward);
        m_rigthBtn.onClick.AddListener(m_pageview.PageNext);
        m_pageview.Listener += PageViewEventHandler;
        // Slot 0 is skipped here and in every later slot loop, so it gets no red point, data or
        // click handler.
        for (byte i = 1; i < equips.Count; ++i)
        {
            equips[i].CheckRedPoint = true;
        }
        UpdateDisplay();
        for (int i = 1; i < equips.Count; ++i)
        {
            equips[i].Listener = EquipClickHandler;
        }
        isInit = true;
    }

    public void UpdateDisplay()
    {
        myHeros = Player.Instance.HeroMgr.GetHeroList();
        // Pages are created only on the first call; later calls rebind the existing items by
        // position to the newly fetched list, so the page count stays as first built.
        if (heroItems == null)
        {
            heroItems = new List<HeroPostItem>(myHeros.Count);
            for (int i = 0; i < myHeros.Count; ++i)
            {
                GameObject go = HeroPostItem.Create(myHeros[i], transform);
                m_pageview.AddPage(go.transform as RectTransform);
                heroItems.Add(go.GetComponent<HeroPostItem>());
            }
        }
        else
        {
            for (int i = 0; i < heroItems.Count; ++i)
            {
                heroItems[i].Hero = myHeros[i];
            }
        }

        // Selects the page whose hero shares m_hero's Sid, e.g. a match at index 2 gives page 2;
        // with no hero or no match it falls back to page 0.
        int page = 0;
        if (m_hero != null)
        {
            for (int i = 0; i < myHeros.Count; ++i)
            {
                if (myHeros[i].Sid == m_hero.Sid)
                {
                    page = i;
                    break;
                }
            }
        }
        m_pageview.SetPage(page);
        UpdateInfo();
    }

    private void UpdateItems(ushort sid)
    {
        for (int i = 0; i < heroItems.Count; ++i)
        {
            if (heroItems[i].Hero.Sid == sid)
            {
                heroItems[i].UpdateInfo();
                break;
            }
        }
        UpdateInfo();
    }

    private void UpdateInfo()
    {
        // With Length 3, page 0 hides the left button and shows the right; page 2 does the
        // reverse.
        m_liftBtn.gameObject.SetActive(m_pageview.CurrentPage != 0);
        m_rigthBtn.gameObject.SetActive(m_pageview.CurrentPage != m_pageview.Length - 1);
        for (byte i = 1; i < equips.Count; ++i)
        {
            equips[i].SetData(i, m_hero);
        }
        if (m_hero.IsMax())
        {
            heroExpBar.Percent = 1f;
            heroExpTxt.text = Language.Trans("##1303");
        }
        else
        {
            // Fraction of the way to the next level, e.g. Exp 50 of 200 gives 0.25.
            heroExpBar.Percent = (float)m_hero.Exp / (float)m_hero.GetLevelUPExp();
            heroExpTxt.text = Language.Trans("##10055", m_hero.Exp, m_hero.GetLevelUPExp());
        }
        changeHeroListener?.Invoke(m_hero);
    }

    private void PageViewEventHandler(PageEvent evt, int pageIndex)
    {
        if (evt == PageEvent.Changed)
        {
            // Takes the hero from the page the view now reports rather than from pageIndex.
            m_hero = myHeros[m_pageview.CurrentPage];
            UpdateInfo();
        }
    }

    private void EquipClickHandler(HeroEquipItem item)
    {
        if (m_hero.IsBattle())
        {
            TipsCoontrol.Show(Language.Trans("##1393"), 24);
        }
        else if (item.EquipData == null)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.HeroEquipmentWindow, item.Type, m_hero);
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.HeroEquipmentInfodWindow, item.EquipData, m_hero);
        }
    }

    public void EquipBagClick()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.HeroEquipmentWindow, (byte)0, m_hero);
    }

    private void OnClickUpgradingWindow()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.HeroLevelupWindow, m_hero);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Hero_InfoUpdate")
        {
            // The first argument must be a boxed ushort Sid, or the unboxing cast throws.
            UpdateItems((ushort)args[0]);
        }
        else if (cmd == "PlayerLogin")
        {
            UpdateDisplay();
        }
    }

    public static GameObject ShowGameObject(Transform parent)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/HeroBasePanel.prefab", null, false);
        go.transform.SetParent(parent, false);
        // Moving it to the first sibling draws the panel behind the window's other children.
        go.transform.SetAsFirstSibling();
        return go;
    }
}

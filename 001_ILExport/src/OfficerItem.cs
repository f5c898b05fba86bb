/*
 * Displays one hero as a list entry: portrait, quality background, name and up to five stars, plus
 * either its unlock requirement or, once unlocked, its level, battle status and prosperity.
 * Assigning Hero redraws everything through UpdateInfo, and Create builds the entry from a prefab
 * and then assigns the hero. Clicking a locked hero opens its preview, while the get button sends
 * an unlock request when the unlock condition holds and otherwise routes by t_source. Clicks on an
 * unlocked hero go to Listener.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class OfficerItem : MonoBehaviour
{
    #region 全局变量
    [SerializeField]
    private UIImage m_heroIcon = null;
    [SerializeField]
    private UIImage m_heroFrame = null;
    [SerializeField]
    private Animation m_heroFrameAnima = null;
    [SerializeField]
    private UIImage m_qualityBg = null;
    [SerializeField]
    private UIImage[] stars = null;
    [SerializeField]
    private UIText m_nameTxt = null;
    [SerializeField]
    private UIText m_levelTxt = null;
    [SerializeField]
    private UIImage m_propIcon = null;
    [SerializeField]
    private UIText m_statusTxt = null;
    [SerializeField]
    private UIText m_prosperityTxt = null;
    [SerializeField]
    private UIButton m_getButton = null;
    private Hero hero;
    private System.Action<OfficerItem> m_listener;
    #endregion

    #region 属性
    /// <summary>
    /// Hero实例
    /// </summary>
    public Hero Hero
    {
        get
        {
            return hero;
        }

        // The entry redraws at once, so the value must not be null.
        set
        {
            hero = value;
            UpdateInfo();
        }
    }

    public System.Action<OfficerItem> Listener
    {
        get
        {
            return m_listener;
        }

        // Removing first keeps a single copy of the same delegate; a different delegate is added
        // alongside the current ones, not in their place.
        set
        {
            m_listener -= value;
            m_listener += value;
        }
    }
    #endregion

    #region UGUI回调
    public void HeroClickHandler()
    {
        // Locked heroes open the preview window by Sid and never reach the listener.
        if (!hero.Unlock)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.HeroPreviewWindow, hero.Sid);
            return;
        }
        if (m_listener != null)
            m_listener(this);
    }

    public void GetButtonClick()
    {
        // When the condition holds, the unlock request is sent; otherwise t_source picks how the
        // hero is obtained.
        if (BaseConfig<Condition, ConditionFactory>.CreateEntity(hero.t_unlockCondition).IsSatisfy())
        {
            RqtHeroUnlock rqt = new RqtHeroUnlock(hero);
            rqt.Exec();
            return;
        }
        else
        {
            if (hero.t_source == 0)
            {
                // Source 0 opens the base window at the Sid of the condition's first cell.
                UIManager.Instance.ShowWindow(WINDOW_DEF.CenterbaseWindow, BaseConfig<Condition, ConditionFactory>.CreateEntity(hero.t_unlockCondition).ParseCondition()[0].Sid);
            }
            else if (hero.t_source == 6)
            {
                TipsCoontrol.Show(Language.Trans("##1699"), 24);
            }
            else if (hero.t_source == 1)
            {
                NetPayCheckHeroGift netPay = new NetPayCheckHeroGift(hero.Sid);
                netPay.Exec();
            }
            else
            {
                // Sources 2 to 5 each map to one activity type; any other value, or a missing
                // activity, leaves a null and shows the ##1695 tip.
                ActivityType a = null;
                if (hero.t_source == 2)
                {
                    a = Player.Instance.CommonActivityMgr.GetActivity<FightPowerUp>(0);
                }
                else if (hero.t_source == 3)
                {
                    a = Player.Instance.CommonActivityMgr.GetActivity<TotalLogin>(0);
                }
                else if (hero.t_source == 4)
                {
                    a = Player.Instance.CommonActivityMgr.GetActivity<FirstRecharge>(0);
                }
                else if (hero.t_source == 5)
                {
                    a = Player.Instance.CommonActivityMgr.GetActivity<TotalRecharge>(0);
                }

                if (a != null)
                {
                    UIManager.Instance.ShowWindow(WINDOW_DEF.ActivityCommonWindow, a.Sid);
                }
                else
                    TipsCoontrol.Show(Language.Trans("##1695"), 24);
            }
        }
    }

    public void PropButtonClick()
    {
        // The tooltip describes the prop named by the first condition cell and sits at the entry's
        // screen position through the UI camera.
        ConditionCell cc = BaseConfig<Condition, ConditionFactory>.CreateEntity(hero.t_unlockCondition).ParseCondition()[0];
        Prop prop = BaseConfig<Prop, PropFactory>.GetConfig(cc.Sid);
        TipsDescCoontrol.Show(prop.Desc, prop.Name, UIManager.Instance.UICamera.WorldToScreenPoint(this.transform.position), 0);
    }
    #endregion

    #region Public方法
    public void UpdateInfo()
    {
        m_nameTxt.text = hero.Name;
        m_heroIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(hero.t_bust);
        m_qualityBg.sprite = ResourceManager.Instance.GetAsset<Sprite>(hero.GetQualityBackground());
        // Five slots are assumed; slot i shows when i is below t_Rating, so rating 3 shows slots 0
        // to 2.
        for (int i = 0; i < 5; i++)
        {
            stars[i].gameObject.SetActive(i < hero.t_Rating);
        }

        if (!hero.Unlock)
        {
            m_propIcon.transform.parent.gameObject.SetActive(true);
            m_statusTxt.transform.parent.gameObject.SetActive(false);
            m_getButton.gameObject.SetActive(true);
            Condition condition = BaseConfig<Condition, ConditionFactory>.CreateEntity(hero.t_unlockCondition);
            m_getButton.Text = condition.IsSatisfy() ? Language.Trans("##1693") : Language.Trans("##1692");
            ConditionCell cell = condition.ParseCondition()[0];
            m_propIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(BaseConfig<Prop, PropFactory>.GetConfig(cell.Sid).icon);
            // Shows the owned count of the required prop next to the required amount, cell.Value.
            m_levelTxt.text = Language.Trans("##1694", new object[] { Player.Instance.PropMgr.GetPropCount(cell.Sid), cell.Value });

            // The red point and the frame animation both follow whether the unlock condition
            // holds.
            bool b = BaseConfig<Condition, ConditionFactory>.GetConfig(hero.t_unlockCondition).IsSatisfy();
            RedPointEx.Get(this.gameObject, new Vector3(1, 1, -20), new Vector3(1, 1, -20)).EnablePoint = b;
            m_heroFrameAnima.gameObject.SetActive(b);
        }
        else
        {
            m_propIcon.transform.parent.gameObject.SetActive(false);
            m_statusTxt.transform.parent.gameObject.SetActive(true);
            m_getButton.gameObject.SetActive(false);
            m_levelTxt.text = Language.Trans("##8049", new object[] { hero.Level });
            m_statusTxt.text = Language.Trans(hero.IsBattle() ? "##8055" : "##8054");
            m_prosperityTxt.text = Language.Trans("##8056", new object[] { Number2StringUtils.NumberFormatByChar(hero.GetProsperity(), ',') });

            // The red point follows EnableRise, and the frame animation is always off for unlocked
            // heroes.
            RedPointEx.Get(this.gameObject, new Vector3(1, 1, 0), new Vector3(1, 1, 0)).EnablePoint = hero.EnableRise();
            m_heroFrameAnima.gameObject.SetActive(false);
        }
    }
    #endregion

    #region  static方法
    public static OfficerItem Create(Hero hero, Transform parent)
    {
        // SetParent with false keeps the prefab's local layout; assigning Hero then fills in the
        // view.
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Battalion/OfficerItem.prefab");
        go.transform.SetParent(parent, false);
        OfficerItem officerItem = go.GetComponent<OfficerItem>();
        officerItem.Hero = hero;
        return officerItem;
    }
    #endregion
}

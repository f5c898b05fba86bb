/*
 * Renders one troop formation as a card and forwards its clicks to an owner. Assigning Troops
 * stores the NormalizeTroops and rebuilds the card right away. An empty formation shows the
 * default layout with a locked or open prompt. Any other formation shows the info layout with
 * leader, stars, sub-leaders, soldier heads and stats. Renaming takes three steps:
 * EditorNameButtonClick opens the input, NameInputValueChangleListener caps the length, and
 * NameInputEditorEndListener filters the name, applies it and hides the input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Core;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class NormalizeTroopsItem : MonoBehaviour
{
    /// <summary>
    /// Event type bytes, passed as the first argument when Listener is invoked.
    /// </summary>
    public const byte CLICK_ITEM = 0;    // 点击item事件
    public const byte CLICK_HEAD = 1;    // 点击头像事件

    [SerializeField]
    protected RectTransform m_defaultLayout = null;
    [SerializeField]
    protected RectTransform m_infoLayout = null;
    #region info
    [SerializeField]
    protected UIText m_troopsNameTxt = null;      // 军队名称
    [SerializeField]
    protected InputField m_troopNameInput = null;     // 名字输入框
    [SerializeField]
    protected UIImage m_leaderIcon = null;           // 将领头像
    [SerializeField]
    protected UIImage m_leaderFrame = null;      // 将领头像框
    [SerializeField]
    protected UIImage m_leaderQualityBg = null;      // 将领背景框
    [SerializeField]
    protected List<UIImage> m_stars = null;             // 星星集合
    [SerializeField]
    protected UIText m_statusTxt = null;      // 状态（行军/驻扎）
    [SerializeField]
    protected UIText m_powerText = null;      // 战斗力
    [SerializeField]
    protected UIText m_speedText = null;      // 移动速度
    [SerializeField]
    protected UIText m_capacityText = null;      // 负载
    [SerializeField]
    protected UIText m_armyCapText = null;      // 容量
    [SerializeField]
    protected List<HeroHeadItem> m_subLeaders = null;       // 副将头像集合
    [SerializeField]
    protected List<SoldierHeadItem> m_soldiers = null;      // 士兵头像集合
    [SerializeField]
    protected UIButton m_ediotrBtn = null;      // 编辑按钮

    #endregion
    private NormalizeTroops m_troops;

    /// <summary>
    /// The setter removes value from the stored delegate and then appends it, so assigning one
    /// delegate directly leaves a single copy. With +=, value is the getter's delegate combined
    /// with the new handler, and that whole combination is what gets removed and appended.
    /// </summary>
    public Action<byte, NormalizeTroopsItem> Listener                   // 添加事件
    {
        set
        {
            m_Listener -= value;
            m_Listener += value;
        }
        get { return m_Listener; }
    }
    private Action<byte, NormalizeTroopsItem> m_Listener = null;

    public NormalizeTroops Troops
    {
        set
        {
            // Setting this redraws the card at once through UpdateDisplay.
            m_troops = value;
            UpdateDisplay();
        }
        get { return m_troops; }
    }

    /// <summary>
    /// 添加新手引导触发
    /// </summary>
    public void AddGuideTrggle()
    {
        GuideTrigger gt = null;
        // At most one guide is attached. An empty slot gets the hero-setting step on its button
        // text. A filled formation that is not enabled gets the max-power step on the leader
        // frame's parent. An enabled formation gets none.
        if (m_troops.IsNull())
        {
            gt = GuideTrigger.Attach(m_defaultLayout.GetComponent<UIButton>().uiText.gameObject);
            gt.GuideID = GuideEnum.STEP_TROOPS_SETTING_HERO;
            gt.VOffset = new Vector2(100, -100);
            gt.HOffset = new Vector2(-70, 70);
            gt.SetHideWindowKey(WINDOW_DEF.TroopsSettingWindow);
        }
        else if (!m_troops.IsEnable())
        {
            gt = GuideTrigger.Attach(m_leaderFrame.transform.parent.gameObject);
            gt.GuideID = GuideEnum.STEP_TROOPS_MAX_POWER;
            gt.SetHideWindowKey(WINDOW_DEF.TroopsSettingWindow);
        }
    }

    /// <summary>
    /// 更新显示
    /// </summary>
    public void UpdateDisplay()
    {
        m_troopsNameTxt.text = m_troops.Name;
        // For an empty formation only the default layout is visible, and its button text explains
        // the state.
        if (m_troops.IsNull())
        {
            
            m_defaultLayout.gameObject.SetActive(true);
            m_infoLayout.gameObject.SetActive(false);
            // Locked slots 3 and 4 name building config 12 in their prompt; other locked IDs keep
            // the prefab's text. An open empty slot with an ID above 0 gets the ##1189 text
            // instead.
            if (!m_troops.IsOpen())
            {
                
                switch (m_troops.ID)
                {
                    case 3:
                        m_defaultLayout.GetComponent<UIButton>().Text = Language.Trans("##1600", BaseConfig<Building, BuildingFactory>.GetConfig(12).Name);
                        break;
                    case 4:
                        m_defaultLayout.GetComponent<UIButton>().Text = Language.Trans("##1601", BaseConfig<Building, BuildingFactory>.GetConfig(12).Name);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                if (m_troops.ID > 0)
                {
                    m_defaultLayout.GetComponent<UIButton>().Text = Language.Trans("##1189");
                }
            }
        }
        else
        {
            m_defaultLayout.gameObject.SetActive(false);
            m_infoLayout.gameObject.SetActive(true);

            Hero leader = m_troops.Leader;
            // With no leader, the icon and frame get placeholder sprites and every star is hidden.
            // The quality background is left as it was.
            if (leader == null)
            {
                m_leaderIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("empty");
                m_leaderFrame.sprite = ResourceManager.Instance.GetAsset<Sprite>("yingxiong_bg_null");

                for (int i = 0; i < m_stars.Count; i++)
                {
                    m_stars[i].gameObject.SetActive(false);
                }
            }
            else
            {
                m_leaderIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(leader.t_bust);
                m_leaderQualityBg.sprite = ResourceManager.Instance.GetAsset<Sprite>(leader.GetQualityBackground());

                // Stars light up from the left up to t_Rating. For example, a rating of 3 with
                // five star images shows indices 0 to 2 and hides 3 and 4.
                for (int i = 0; i < m_stars.Count; i++)
                {
                    m_stars[i].gameObject.SetActive(i<leader.t_Rating);
                }
            }

            List<Hero> subLeaders = m_troops.SubLeaders;
            // Each sub-leader head gets the SubLeaders entry with the same index, so one entry is
            // read for each head widget.
            for (int i = 0; i < m_subLeaders.Count; i++)
            {
                m_subLeaders[i].Hero = subLeaders[i];
            }

            // In battle, the heads show the actual soldiers in list order and extra heads are
            // hidden. Otherwise head i shows the preset soldier of slot order[i] (slots 1 to 3),
            // and the head is hidden when that slot is empty.
            if (m_troops.IsBattle())
            {
                List<Soldier> soldiers = m_troops.GetAllSoldiers();
                for (int i = 0; i < m_soldiers.Count; i++)
                {
                    if (i < soldiers.Count)
                    {
                        m_soldiers[i].gameObject.SetActive(true);
                        m_soldiers[i].Soldier = soldiers[i];
                    }
                    else
                    {
                        m_soldiers[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                byte[] order = new byte[] { 1, 2, 3 };
                for (int i = 0; i < m_soldiers.Count; i++)
                {
                    Soldier soldier = m_troops.GetPresetSoldier(order[i]);
                    if (soldier != null)
                    {
                        m_soldiers[i].gameObject.SetActive(true);
                        m_soldiers[i].Soldier = soldier;
                    }
                    else
                    {
                        m_soldiers[i].gameObject.SetActive(false);
                    }
                }
            }

            UpdatePropertyText();
        }
    }

    private void UpdatePropertyText()
    {
        m_powerText.text = m_troops.GetPower().ToString("N0");
        // Marching speed is divided by 1000 and multiplied by 3600 before formatting; for example,
        // 250 becomes 900.
        m_speedText.text = Language.Trans("##1498", (m_troops.GetMarchingSpeed(false) / 1000.0f * 3600).ToString("N0"));
        m_capacityText.text = Language.Trans("##1499", m_troops.GetResourceCapacity().ToString("N0"));
        m_armyCapText.text = Language.Trans("##1497", m_troops.GetCount(), m_troops.GetMaxCount().ToString("N0"));
        if (!m_troops.IsBattle())
        {
            m_statusTxt.text = Language.Trans("##8054");
        }
        else
        {
            m_statusTxt.text = Language.Trans("##8055");
        }
    }

    /// <summary>
    /// 处理点击事件
    /// </summary>
    public void ClickHandler()
    {
        // Clicks on locked formations are dropped silently. Formations in battle show a tip
        // instead of notifying the listener.
        if (!m_troops.IsOpen())
        {
            return;
        }

        if (m_troops.IsBattle())
        {
            TipsCoontrol.Show(Language.Trans("##1474"));
        }
        else
        {
            if (m_Listener != null)
            {
                m_Listener(CLICK_ITEM, this);
            }
        }

    }

    public void HeadClickHandler()
    {
        // Same checks as ClickHandler, but it reports CLICK_HEAD.
        if (!m_troops.IsOpen())
        {
            return;
        }

        if (m_troops.IsBattle())
        {
            TipsCoontrol.Show(Language.Trans("##1474"));
        }
        else
        {
            if (m_Listener != null)
            {
                m_Listener(CLICK_HEAD, this);
            }
        }
    }

    public void EditorButtonClick()
    {
        // Unlike the click handlers, this has no IsOpen check; only formations in battle are
        // refused.
        if (m_troops.IsBattle())
        {
            TipsCoontrol.Show(Language.Trans("##1474"));
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsSettingWindow, TroopsSettingWindow.TYPE_DEFAULT, m_troops);
        }
    }

    /// <summary>
    /// 名字编辑按钮点击处理
    /// </summary>
    public void EditorNameButtonClick()
    {
        // Hides the label text and fills both the input and tempName with the current name, so the
        // length check has a value to fall back on.
        m_troopsNameTxt.text = "";
        m_troopNameInput.gameObject.SetActive(true);
        tempName = m_troops.Name;
        m_troopNameInput.text = tempName;
        m_troopNameInput.ActivateInputField();
    }

    /// <summary>
    /// 名字输入编辑结束处理
    /// </summary>
    /// <param name="text"></param>
    public void NameInputEditorEndListener(string text)
    {
        string name = m_troopNameInput.text;
        // tempName is cleared here; the name used below was already read from the input.
        m_troopNameInput.text = tempName = "";
        // 检测敏感字符
        Regex regex = new Regex(@"[{}\n=:\[\]\?]+"); 
        string newName = regex.Replace(name, "");
        if (newName != name)
        {
            name = newName; 
            Debug.Log("出现错误字符!!!");            
        }

        // If the result is empty, whether typed that way or left empty by filtering, the previous
        // name is kept.
        if (name == "")
        {
            name = m_troops.Name;
        }

        m_troops.Name = name;
        m_troopsNameTxt.text = m_troops.Name;
        m_troopNameInput.gameObject.SetActive(false);
    }

    /// <summary>
    /// 字符长度检测
    /// </summary>
    /// <param name="text"></param>
    public void NameInputValueChangleListener(string text)
    {
        int textlength = UTF8Utils.GetLogicLen(m_troopNameInput.text);

        // Above 10 logical characters, the input goes back to the last accepted text in tempName.
        // Otherwise the new text becomes the fallback.
        if (textlength > 10)
        {
            m_troopNameInput.text = tempName;
        }
        else
        {
            tempName = m_troopNameInput.text;
        }
    }

    private string tempName = "";
    /// <summary>
    /// Instantiates the prefab and sets Troops, so the card is already drawn when it is returned.
    /// Parenting is left to the caller.
    /// </summary>
    public static NormalizeTroopsItem Create(NormalizeTroops troops)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Battalion/NormalizeTroopsItem.prefab");
        NormalizeTroopsItem item = go.GetComponent<NormalizeTroopsItem>();
        item.Troops = troops;
        return item;
    }
}

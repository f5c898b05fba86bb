/*
 * Drives the hero quality-upgrade panel: portrait, stars, quality segments, four stats, talent
 * skills, and the prop and silver costs of the next upgrade. Assigning Hero resets state and calls
 * UpdateDisplay. A qualityLevel of -1 marks a first draw, and later draws animate from the cached
 * propertyValues to the new stats. The button sends the upgrade request, and its response redraws
 * the panel by filling the segment just earned. When the last segment completes, its listener
 * plays the frame animation, resets the segments and animates the new talent skill. Prop update
 * commands refresh only the condition items' counts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using Core;

public class HeroQualityUpPanel : NetWorkCmdComponent
{
    [SerializeField]
    protected Image m_heroIcon = null;
    [SerializeField]
    protected Image m_heroFrame = null;
    [SerializeField]
    private UIImage m_qualityBg = null;
    [SerializeField]
    protected Text m_heroNameTxt = null;
    [SerializeField]
    protected Text m_levelTxt = null;
    [SerializeField]
    protected List<Image> stars;

    [SerializeField]
    protected Text[] m_propertyTxts = null;
    [SerializeField]
    protected Text[] m_propertyAddTxts = null;

    [SerializeField]
    protected ProgressBar[] m_qualityProgress = null;
    [SerializeField]
    protected UIText rankTxt = null;
    [SerializeField]
    protected UIText nextRankTxt = null;

    // 技能
    [SerializeField]
    protected Buttongroup m_skillGroup = null;
    [SerializeField]
    private RectTransform m_arrow = null;
    [SerializeField]
    private UIText m_nameTxt = null;
    [SerializeField]
    private UIText m_descTxt = null;
    [SerializeField]
    private UIText m_nextLevelTitle = null;
    [SerializeField]
    private UIText m_nextDescTxt = null;

    [SerializeField]
    private RectTransform m_propGroup = null;

    [SerializeField]
    protected UIButton m_qualityUpButton = null;

    [SerializeField]
    protected GameObject m_maxTip = null;

    [SerializeField]
    protected HeroQualityUpAnimaControl m_animaControl = null;

    /// <summary>
    /// Condition items for the current requirements. UpdateDisplay sets this to null first and only
    /// fills it when the hero is below max quality, so prop updates skip it otherwise.
    /// </summary>
    private List<ConditionPropItem> m_items;

    private Hero m_hero;
    public Hero Hero
    {
        get { return m_hero; }
        set
        {
            m_hero = value;
            // A qualityLevel of -1 sends UpdateDisplay down its first-draw branch. Emptying the
            // skill group makes it rebuild the skill buttons for the new hero.
            selectIndex = 0;
            qualityLevel = -1;
            UIUtils.ClearAll(m_skillGroup);
            m_skillGroup.Clear();
            StopAllTime();
            UpdateDisplay();
        }
    }

    /// <summary>
    /// Stat values last shown, in the order attack, defense, army cap, prosperity; the animated
    /// branch diffs against them to find gains.
    /// </summary>
    private int[] propertyValues = new int[4];

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("PlayerLogin", false, CmdPriority.HIGH);
        this.RegistCmd("Prop_Update", false, CmdPriority.HIGH);
        this.RegistCmd("Prop_UpdateBatch", false, CmdPriority.HIGH);

        m_qualityUpButton.onClick.AddListener(OnClickUpgrading);
        m_skillGroup.listener += SkillGroupHandler;

        // Only the final segment gets a completion listener. When its fill ends, the frame
        // animation plays and its callback swaps in the new quality background. All segments are
        // then reset from the new level, all full at max quality. The rank texts update, and the
        // mask shown when that fill started is hidden.
        m_qualityProgress[m_qualityProgress.Length-1].Listener = (item, evt, percent) =>
        {
            if(evt == ProgressEvent.COMPLETE_PROGRESS)
            {
                m_animaControl.PlayerAnima(m_heroFrame.sprite, () => {
                    m_qualityBg.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_hero.GetQualityBackground());
                });

                qualityLevel = m_hero.QualityLevel % 10;
                bool b = m_hero.IsQualityMax();

                for (int i = 0; i < m_qualityProgress.Length; i++)
                {
                    m_qualityProgress[i].Percent = b ? 1 : (i < qualityLevel ? 1 : 0);
                }

                rankTxt.text = m_hero.GetQualityRank(false);
                nextRankTxt.text = m_hero.GetQualityRank(true);
                UIManager.Instance.HideMask();

                // After 1.2 seconds the skill button at index m_hero.Quality plays its animation.
                DelayTime(1.2f, (t) => {
                    m_skillGroup.buttons[m_hero.Quality].GetComponent<TalentSkillItem>().PlayerAnima();
                });
            }
        };
    }

    /// <summary>
    /// -1 means nothing has been drawn for the current hero; otherwise this holds QualityLevel %
    /// 10, the number of filled segments.
    /// </summary>
    private int qualityLevel = -1;
    private int selectIndex = 0;
    private void UpdateDisplay()
    {
        m_items = null;

        m_heroNameTxt.text = m_hero.Name;
        m_levelTxt.text = Language.Trans("##10012", m_hero.Level);

        for (int i = 0; i < stars.Count; i++)
        {
            if (i < m_hero.t_Rating)
                stars[i].gameObject.SetActive(true);
            else
                stars[i].gameObject.SetActive(false);
        }

        // The first draw sets every image and number directly, without animation, and caches the
        // stats for later diffs.
        if (qualityLevel == -1)
        {
            m_heroIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_hero.t_bust);
            m_qualityBg.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_hero.GetQualityBackground());

            rankTxt.text = m_hero.GetQualityRank(false);
            nextRankTxt.text = m_hero.GetQualityRank(true);

            bool b = m_hero.IsQualityMax();

            // QualityLevel % 10 is the position within a quality tier; e.g. QualityLevel 23 fills
            // the first 3 segments, unless the hero is at max quality, where every segment is
            // full.
            qualityLevel = m_hero.QualityLevel % 10;
            for (int i = 0; i < m_qualityProgress.Length; i++)
            {
                m_qualityProgress[i].Percent = b ? 1 : (i < qualityLevel ? 1 : 0);
            }

            propertyValues[0] = (int)m_hero.Attack;
            propertyValues[1] = (int)m_hero.Defense;
            propertyValues[2] = m_hero.ArmyCap;
            propertyValues[3] = m_hero.GetProsperity();

            for (int i = 0; i < m_propertyTxts.Length; i++)
            {
                m_propertyTxts[i].text = propertyValues[i].ToString();
                m_propertyAddTxts[i].text = "";
            }
        }
        else if(qualityLevel != (m_hero.QualityLevel%10))
        {
            // Reached only when the tier position changed since the last draw. ql is the segment
            // just earned; e.g. going from 22 to 23 gives ql = 2, so segments 0 and 1 stay full,
            // segment 2 animates to full and the rest stay empty. If ql is the last segment, the
            // mask stays up until that segment's listener in Awake hides it.
            int ql = (m_hero.QualityLevel - 1) % 10;
            for (int i = 0; i < m_qualityProgress.Length; i++)
            {
                if (i < ql)
                {
                    m_qualityProgress[i].Percent = 1;
                }
                else if(i == ql)
                {
                    m_qualityProgress[i].PercentTo(1, 0, false);
                    if (i == (m_qualityProgress.Length-1))
                    {
                        UIManager.Instance.ShowMask();
                    }
                }
                else
                {
                    m_qualityProgress[i].Percent = 0;
                }
            }

            qualityLevel = m_hero.QualityLevel % 10;
            int[] values = new int[] { (int)m_hero.Attack,
                (int)m_hero.Defense,
                m_hero.ArmyCap,
                m_hero.GetProsperity()};

            // Each stat first shows its cached value. A positive gain shows as "+diff", and the
            // fade then switches the stat text to the new value.
            for (int i = 0; i < m_propertyTxts.Length; i++)
            {
                m_propertyTxts[i].text = propertyValues[i].ToString();
                
                // Kills any fade still running from an earlier upgrade, so its completion callback
                // does not run.
                m_propertyAddTxts[i].DOKill();
                m_propertyAddTxts[i].text = "";

                int diff = values[i] - propertyValues[i];

                if(diff > 0)
                {
                    m_propertyAddTxts[i].text = "+" + diff;
                    RunIncreseTxtAction(m_propertyAddTxts[i], m_propertyTxts[i], values[i]);
                }

                propertyValues[i] = values[i];
            }
        }

        // Buttons are built only when the group is empty, which happens after a hero assignment
        // clears it. Each RadioButton's Index matches its skill position. The layout is rebuilt
        // immediately so button positions are current when selectIndex is selected.
        if (m_skillGroup.buttons.Count == 0)
        {
            List<TalentSkill> skills = m_hero.GetTalentSkills();
            for (int i = 0; i < skills.Count; i++)
            {
                TalentSkillItem tsi = TalentSkillItem.Create(m_skillGroup.transform, skills[i]);

                RadioButton btn = tsi.gameObject.AddComponent<RadioButton>();
                btn.Index = i;

                m_skillGroup.AddButton(btn);
            }

            LayoutRebuilder.ForceRebuildLayoutImmediate(m_skillGroup.transform as RectTransform);
            m_skillGroup.SetSelectBtn(selectIndex);
        }

        // Condition items are destroyed and recreated on every draw.
        UIUtils.ClearAll(m_propGroup);
        // 是否可以升级？
        if (m_hero.IsQualityMax())
        {
            m_maxTip.SetActive(true);
            m_qualityUpButton.gameObject.SetActive(false);
        }
        else
        {
            List<ConditionCell> conditions = m_hero.GetQualityCondition().ParseCondition();
            m_items = new List<ConditionPropItem>();

            // Non-prop conditions get no item. The last one seen becomes ccell, whose Value is
            // shown on the button and compared with the player's silver, in red when silver falls
            // short.
            ConditionCell ccell = null;
            for (int i = 0; i < conditions.Count; i++)
            {
                if (conditions[i].Type != ConditionType.Prop)
                {
                    ccell = conditions[i];
                }
                else
                {
                    ConditionPropItem item = ConditionPropItem.Create(m_propGroup);
                    item.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                    item.ConditionCell = (conditions[i]);
                    m_items.Add(item);
                }
            }

            m_qualityUpButton.Text = ccell.Value.ToString();
            if (ccell.Value > Player.Instance.Silver)
            {
                m_qualityUpButton.uiText.color = ColorCC.RED;
            }
            else
            {
                m_qualityUpButton.uiText.color = ColorCC.BUTTON_YELLOW;
            }
        }
    }

    private void SkillGroupHandler(RadioButton btn)
    {
        selectIndex = btn.Index;
        TalentSkill skill = btn.GetComponent<TalentSkillItem>().Skill;
        RelativeCoord.SuperRelative(m_arrow, btn.transform as RectTransform, new Vector3(0.5f, 0.5f, 0), new Vector3(0, 1, 0));

        // Unlocked skills show their current level and, unless maxed, the next level's
        // description. Locked skills show their max level, the quality that unlocks them and the
        // max-level description.
        if (skill.IsUnlock)
        {
            m_nameTxt.text = Language.Trans("##1363", skill.Name, skill.Level);
            m_descTxt.text = skill.Desc;
            m_nextLevelTitle.gameObject.SetActive(true);

            if(skill.IsMax())
            {
                m_nextLevelTitle.text = Language.Trans("##1368");
                m_nextDescTxt.gameObject.SetActive(false);
            }
            else
            {
                // The title receives skill.Level * 10, e.g. level 3 passes 30.
                m_nextLevelTitle.text = Language.Trans("##1367", skill.Level * 10);
                m_nextDescTxt.gameObject.SetActive(true);
                m_nextDescTxt.text = skill.NextDesc;
            }
        }
        else
        {
            m_nameTxt.text = Language.Trans("##1369", skill.Name, skill.t_maxLevel, Hero.GetQualityString(skill.t_unlockQuality));
            m_descTxt.text = skill.MaxLevelDesc;
            m_nextLevelTitle.gameObject.SetActive(false);
            m_nextDescTxt.gameObject.SetActive(false);
        }
    }

    private void RunIncreseTxtAction(Text item, Text ptxt, int value)
    {
        // The gain text is made fully opaque and repositioned. It then fades to half alpha and
        // back over three yoyo loops of 0.3 s. On completion it clears, and the stat text switches
        // to the new value.
        Color color = item.color;
        color.a = 1;
        item.color = color;
        item.GetComponent<RelativeTrans>().UpdateRelative();
        item.DOFade(0.5f, 0.3f).SetLoops(3, LoopType.Yoyo).onComplete = () =>
        {
            item.text = "";
            ptxt.text = value.ToString();
        };
    }

    private void OnClickUpgrading()
    {
        // A hero in battle is refused first; otherwise the request is sent only when the quality
        // condition is satisfied.
        if(m_hero.IsBattle())
        {
            TipsCoontrol.Show(Language.Trans("##1393"), ColorCC.RED);
        }
        else
        {
            Condition c = m_hero.GetQualityCondition();
            if (c.IsSatisfy())
            {
                new RqtHeroQualityUpgrad(m_hero).Exec();
            }
            else
            {
                TipsCoontrol.Show(Language.Trans("##1366"), ColorCC.RED);
            }
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if ("PlayerLogin" == cmd)
        {
            // The hero is looked up again by Sid so the panel draws the player's current hero
            // object.
            m_hero = Player.Instance.HeroMgr.GetHero(m_hero.Sid);
            UpdateDisplay();
        }
        else if ("Prop_Update" == cmd || "Prop_UpdateBatch" == cmd)
        {
            // Only prop counts are refreshed; the rest of the panel is left as it is.
            if (m_items != null)
            {
                for (int i = 0; i < m_items.Count; i++)
                {
                    m_items[i].UpdateConditionCell();
                }
            }
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        // Other requesters are ignored. An upgrade response redraws, and since qualityLevel is
        // already set, the change animates when the tier position moved.
        if(requester is RqtHeroQualityUpgrad)
        {
            UpdateDisplay();
        }
    }

    public static GameObject ShowGameObject(Transform t)
    {
        GameObject ga = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/HeroQualityUpPanel.prefab");
        ga.transform.SetParent(t, false);
        // Placing the panel first among t's children means later siblings draw over it.
        ga.transform.SetAsFirstSibling();
        return ga;
    }
}

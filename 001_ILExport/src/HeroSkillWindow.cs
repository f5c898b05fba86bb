/*
 * Window for viewing and upgrading one hero skill. SetInitParams must supply the hero and the
 * skill before Start runs. Start registers for prop, batch-prop and login commands, stops the
 * upgrade particles, wires the button and draws the skill. The display shows current and
 * next-level texts, creates one ConditionPropItem per prop requirement, and puts the non-prop cost
 * on the button. Prop updates refresh those items, a login re-fetches hero and skill by sid, and
 * an upgrade response plays the particles and redraws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;
using UnityEngine.UI;

public class HeroSkillWindow : UIWindow
{
    [SerializeField]
    protected SkillIcon m_skillIcon;
    [SerializeField]
    protected ParticleSystem m_iconParticel01;
    [SerializeField]
    protected ParticleSystem m_iconParticel02;

    [SerializeField]
    protected UIText m_currentLevelTxt;
    [SerializeField]
    protected UIText m_currentDescTxt;

    [SerializeField]
    protected UIText m_nextLevelTxt;
    [SerializeField]
    protected UIText m_nextDescTxt;
    [SerializeField]
    protected RectTransform m_propLayout;

    [SerializeField]
    protected UIButton m_levelUpButton;

    [SerializeField]
    protected GameObject m_maxLevelTip;

    private List<ConditionPropItem> m_items;//技能消耗道具。

    Hero m_hero;
    HeroSkill m_skill;

    protected override void Start()
    {
        ExtensionICmdReceiver.RegistCmd(this, "Prop_Update");
        ExtensionICmdReceiver.RegistCmd(this, "Prop_UpdateBatch");
        ExtensionICmdReceiver.RegistCmd(this, "PlayerLogin");

        m_iconParticel01.Stop();
        m_iconParticel02.Stop();
        
        m_levelUpButton.onClick.AddListener(LevelUpButtonClick);

        titleText.text = m_skill.Name;
        m_skillIcon.Skill = m_skill;
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        // m_items is reset first. A prop update that arrives while the skill is at max level then
        // finds null and does nothing.
        m_items = null;
        m_currentLevelTxt.text = Language.Trans("{arg0}Lv.{arg1}", m_skill.Name, m_skill.Level);
        m_currentDescTxt.text = m_skill.Desc;

        // The requirement layout is cleared before new items are created, so a redraw after an
        // upgrade does not stack items.
        UIUtils.ClearAll(m_propLayout,0);

        // At max level, the next-level panel (the parent of m_nextLevelTxt) and the upgrade button
        // are hidden, and the max-level tip is shown.
        if (m_skill.IsMax())
        {
            m_nextLevelTxt.transform.parent.gameObject.SetActive(false);
            m_levelUpButton.gameObject.SetActive(false);
            m_maxLevelTip.SetActive(true);
        }
        else
        {
            m_nextLevelTxt.text = Language.Trans("{arg0}Lv.{arg1}", m_skill.Name, m_skill.Level + 1);
            m_nextDescTxt.text = m_skill.NextDesc;

            m_items = new List<ConditionPropItem>();
            ConditionCell silverCost = null;
            var conditions = m_skill.GetCondition().ParseCondition();
            for (int i = 0; i < conditions.Count; i++)
            {
                // Each non-prop condition overwrites silverCost, so when there are several, the
                // last one is what the button shows.
                if (conditions[i].Type != ConditionType.Prop)
                {
                    silverCost = conditions[i];
                }
                else
                {
                    var item_1 = ConditionPropItem.Create(m_propLayout);
                    item_1.ConditionCell = conditions[i];
                    m_items.Add(item_1);
                }
            }

            m_levelUpButton.Text = silverCost.Value.ToString();

            // The cost text turns red only when the cost exceeds the player's silver. A cost of
            // 500 against 300 silver is red; 500 against 500 stays yellow.
            if (silverCost.Value > Player.Instance.Silver)
            {
                m_levelUpButton.uiText.color = ColorCC.RED;
            }
            else
            {
                m_levelUpButton.uiText.color = ColorCC.BUTTON_YELLOW;
            }

        }

    }

    void LevelUpButtonClick()
    {
        // A hero in battle cannot upgrade. Otherwise the condition's IsSatisfy check decides
        // whether the upgrade request is sent or a tip is shown.
        if (m_hero.IsBattle())
        {
            TipsCoontrol.Show(Language.Trans("英雄忙碌，不可进行技能升级操作！"));
        }
        else if (m_skill.GetCondition().IsSatisfy())
        {
            new RqtHeroSkillUpgrad(m_hero.Sid, m_skill.Sid).Exec();
        }
        else
        {
            TipsCoontrol.Show(Language.Trans("不满足技能升级条件！"));
        }
    }

    public override void SetInitParams(params object[] args)
    {
        // args[0] must be the Hero and args[1] the HeroSkill. These are stored before Start, which
        // reads m_skill right away.
        m_hero = (Hero)args[0];
        m_skill = (HeroSkill)args[1];
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd.Equals("PlayerLogin"))
        {
            // After a login, hero and skill are looked up again by sid from the player's hero
            // manager, and the window redraws from the fetched objects.
            m_hero = Player.Instance.HeroMgr.GetHero(m_hero.Sid);
            m_skill = m_hero.GetSkill(m_skill.Sid);
            UpdateDisplay();
        }
        if (cmd.Equals("Prop_Update") || cmd.Equals("Prop_UpdateBatch"))
        {
            if (m_items!=null)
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
        base.HandlerNetWorkCmd(requester, response);
        // Only responses to the skill upgrade request play both particles and redraw the window
        // with the skill's new level.
        if (requester is RqtHeroSkillUpgrad)
        {
            m_iconParticel01.Play();
            m_iconParticel02.Play();
            UpdateDisplay();
        }
    }

}

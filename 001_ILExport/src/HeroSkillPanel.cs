/*
 * Shows one hero's portrait, stats, star rating and list of skill items. Assigning Hero redraws
 * everything, including rebuilding the skill list. Property and resource commands only refresh the
 * existing skill items. A login swaps in the hero object held by the hero manager under the same
 * Sid. The hero must be assigned before a login or hero-update command arrives, because both of
 * those branches read it.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroSkillPanel : CmdComponent
{
    [SerializeField]
    protected List<Image> stars;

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
    protected Text m_attackTxt = null;
    [SerializeField]
    protected Text m_defenseTxt = null;
    [SerializeField]
    protected Text m_armyCapTxt = null;
    [SerializeField]
    protected Text m_prosperityTxt = null;
    [SerializeField]
    protected ScrollRect m_scrollView = null;

    private Hero m_hero;
    public Hero Hero
    {
        get
        {
            return m_hero;
        }
        set
        {
            // Every assignment, even of the same hero, redraws the panel and recreates all skill
            // items.
            m_hero = value;
            UpdateDisplay();
        }
    }

    protected void Start()
    {
        ExtensionICmdReceiver.RegistCmd(this, "PlayerLogin", false);
        ExtensionICmdReceiver.RegistCmd(this, "Hero_InfoUpdate", false);
        ExtensionICmdReceiver.RegistCmd(this, "Prop_UpdateBatch", false);
        ExtensionICmdReceiver.RegistCmd(this, "Prop_Update", false);
        ExtensionICmdReceiver.RegistCmd(this, "Prop_Remove", false);
        ExtensionICmdReceiver.RegistCmd(this, "Player_SourceChanged", false);
    }

    private void UpdateDisplay()
    {
        m_heroNameTxt.text = m_hero.Name;
        m_levelTxt.text = Language.Trans("##10012",m_hero.Level);
        m_heroIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_hero.t_bust);
        m_qualityBg.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_hero.GetQualityBackground());
        m_attackTxt.text = ((int)m_hero.Attack).ToString();
        m_defenseTxt.text = ((int)m_hero.Defense).ToString();
        m_armyCapTxt.text = m_hero.ArmyCap.ToString();
        m_prosperityTxt.text = m_hero.GetProsperity().ToString();
        // Only the first t_Rating stars are shown; with five stars and a rating of 3, stars 0 to 2
        // are on and 3 and 4 are off, and a rating above the star count shows them all.
        for (int i = 0; i < stars.Count; i++)
        {
            if (i < m_hero.t_Rating)
            {
                stars[i].gameObject.SetActive(true);
            }
            else
            {
                stars[i].gameObject.SetActive(false);
            }
        }
        //刷新技能面板

        if (itemList != null)
        {
            // The old list is emptied, and ClearAll removes its objects from the content, before
            // the new items are created.
            itemList.Clear();
        }

        UIUtils.ClearAll(m_scrollView.content);
        itemList = new List<SkillItem>();

        var skillIds = m_hero.GetSkills();

        foreach (var id in skillIds)
        {
            // Each item calls back into SkillUpgradeCilckHandler, which opens the skill window for
            // this hero and the skill that was clicked.
            var item = SkillItem.Create(id, this.SkillUpgradeCilckHandler);
            
            item.transform.SetParent(m_scrollView.content.transform, false);
            itemList.Add(item);
        }

    }

    private void SkillUpgradeCilckHandler(HeroSkill skill)
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.HeroSkillWindow, m_hero, skill);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "PlayerLogin")
        {
            // The hero is looked up again by Sid, so from then on the panel shows the manager's
            // object for that hero, not the one it was given.
            m_hero = Player.Instance.HeroMgr.GetHero(m_hero.Sid);
            UpdateDisplay();
        }
        else if (cmd == "Hero_InfoUpdate")
        {
            UpdateDisplay();
        }
        else if (cmd == "Prop_UpdateBatch" || 
            cmd == "Prop_Update" || 
            cmd == "Prop_Remove" ||
            cmd == "Player_SourceChanged"
            )
        {
            // Only the skill items redraw; stats and stars stay as they are, and nothing happens
            // before the first UpdateDisplay creates the list.
            if (itemList != null)
            {
                for (int i = 0; i < itemList.Count; i ++)
                {
                    itemList[i].UpdateDisplay();
                }
            }
        }
    }

    public static GameObject ShowGameObject(Transform t)
    {
        // Hero is not set here; the caller must assign it, which triggers the first draw.
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/HeroSkillPanel.prefab");
        obj.transform.SetParent(t, false);
        obj.transform.SetAsFirstSibling();
        return obj;
    }

    private List<SkillItem> itemList = null;
}

/*
 * A summary card for one hero showing name, level, stats, star rating, bust and quality
 * background. A button opens the detailed property window. The write-only Hero property draws the
 * card on assignment. Any command delivered to the panel redraws it from the same hero object.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroWarHorsesPanel : CmdComponent
{
    [SerializeField]
    protected Button m_moreInfoBtn = null;
    [SerializeField]
    protected Text m_heroNameTxt = null;
    [SerializeField]
    protected Text m_levelTxt = null;
    [SerializeField]
    protected Text m_AttackTxt = null;
    [SerializeField]
    protected Text m_defenseTxt = null;
    [SerializeField]
    protected Text m_armyCapTxt = null;
    [SerializeField]
    protected Text m_prosperityTxt = null;
    [SerializeField]
    protected List<Image> stars = null;

    [SerializeField]
    protected Image m_heroIcon = null;
    [SerializeField]
    protected Image m_heroFrame = null;

    [SerializeField]
    private UIImage m_qualityBg = null;

    private Hero hero;
    public Hero Hero
    {
        set
        {
            hero = value;
            // Each assignment redraws the card at once from the new hero.
            UpdateInfo();
        }
    }

    protected override void Awake()
    {
        base.Awake();
        m_moreInfoBtn.onClick.AddListener(OnClickDetailsPanel);
        // PlayerLogin is the only command registered here, and HandlerCmd does not check which
        // command arrived.
        ExtensionICmdReceiver.RegistCmd(this, "PlayerLogin", false);
    }

    public void UpdateInfo()
    {
        m_heroNameTxt.text = hero.Name;
        m_levelTxt.text = Language.Trans("##10012",hero.Level);
        m_AttackTxt.text = ((int)hero.Attack).ToString();
        m_defenseTxt.text = ((int)hero.Defense).ToString();
        m_armyCapTxt.text = hero.ArmyCap.ToString();
        m_prosperityTxt.text = hero.GetProsperity().ToString();
        // Stars whose index is below t_Rating are shown; with four stars and a rating of 2, stars
        // 0 and 1 are on and 2 and 3 are off.
        for (int i = 0; i < stars.Count; i++)
        {
            if (i < hero.t_Rating)
            {
                stars[i].gameObject.SetActive(true);
            }
            else
            {
                stars[i].gameObject.SetActive(false);
            }
        }
        m_heroIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(hero.t_bust);
        m_qualityBg.sprite = ResourceManager.Instance.GetAsset<Sprite>(hero.GetQualityBackground());
    }

    private void OnClickDetailsPanel()
    {
        // HeroPropertyWindow reads its first argument as a StatusPropertyCollect and merges the
        // player's properties into it.
        UIManager.Instance.ShowWindow(WINDOW_DEF.HeroPropertyWindow, hero.GetShowProperty());
    }

    public void HourseClick()
    {
        // Only shows a translated tip and changes nothing.
        TipsCoontrol.Show(Language.Trans("##1472"));
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        // Redraws for every command, and after login it keeps the same hero object, unlike
        // HeroSkillPanel, which looks the hero up again by Sid.
        UpdateInfo();
    }

    public static GameObject ShowGameObject(Transform t)
    {
        // Unlike ChatPanel.ShowGameObject, this leaves the data unset; the caller assigns Hero to
        // draw the card.
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/HeroWarHorsesPanel.prefab");
        obj.transform.SetParent(t, false);
        obj.transform.SetAsFirstSibling();
        return obj;
    }
}

/*
 * One skill row with an icon, a name and level, and a description. Create instantiates it under a
 * parent, assigns the skill, and toggles the background so rows can be striped.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;


public class SkillShowItem : MonoBehaviour
{
    [Header("技能图片")]
    [SerializeField]
    SkillIcon m_icon = null;

    [Header("技能名字等级")]
    [SerializeField]
    UIText m_nameLevel = null;

    [Header("技能详情")]
    [SerializeField]
    UIText m_skillDetail = null;

    [Header("背景")]
    [SerializeField]
    GameObject m_bg = null;

    HeroSkill skill = null;
    public HeroSkill Skill
    {
        get
        {
            return skill;
        }

        set
        {
            skill = value;
            // A null skill is stored without a redraw, so the row keeps whatever it showed before.
            if (skill != null)
            {
                UpdateDisplay();
            }
        }
    }

    void UpdateDisplay()
    {
        m_icon.Skill = Skill;
        m_nameLevel.text = Language.Trans("{arg0}Lv.{arg1}", Skill.Name, Skill.Level);
        m_skillDetail.text = Skill.Desc;
    }

    public static SkillShowItem Create(Transform parent, HeroSkill skill, bool showBg)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/HeroPreview/SkillShowItem.prefab", parent, false);
        SkillShowItem ssi = go.GetComponent<SkillShowItem>();

        ssi.Skill = skill;

        // The background is set after the skill assignment, so it applies even when the skill is
        // null.
        ssi.m_bg.SetActive(showBg);

        return ssi;
    }
}

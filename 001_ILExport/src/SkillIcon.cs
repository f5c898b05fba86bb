/*
 * Shows a hero skill's icon sprite. For talent skills only, it also shows a lock overlay while the
 * talent is not unlocked. Assigning Skill redraws immediately, and Create instantiates the prefab
 * under a parent and assigns the skill.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;


public class SkillIcon : MonoBehaviour
{
    /// <summary>
    /// 锁图片
    /// </summary>
    [SerializeField]
    protected UIImage m_lockIcon = null;

    /// <summary>
    /// 技能图片
    /// </summary>
    [SerializeField]
    protected UIImage m_icon = null;


    HeroSkill m_skill;
    public HeroSkill Skill
    {
        set
        {
            m_skill = value;
            UpdateDisplay();
        }
        get
        {
            return m_skill;
        }
    }

    public void UpdateDisplay()
    {
        m_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_skill.t_icon);
        // Regular skills never show the lock; only a TalentSkill whose IsUnlock is false enables
        // it.
        if (m_skill is TalentSkill)
        {
            m_lockIcon.enabled = !(m_skill as TalentSkill).IsUnlock;
        }
        else
        {
            m_lockIcon.enabled = false;
        }
    }

    public static SkillIcon Create(Transform parent, HeroSkill skill)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/SkillIcon.prefab", parent, false);
        SkillIcon bi = go.GetComponent<SkillIcon>();
        bi.Skill = skill;
        return bi;
    }
}

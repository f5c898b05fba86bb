/*
 * Shows one talent skill as an icon with a lock overlay. Setting Skill redraws it, and Create does
 * so right after instantiating the prefab. Start freezes the unlock Animator at speed 0.
 * PlayerAnima shows the skeleton, hides the lock icon and lets the animation run, and
 * AnimaComplete hides the overlay and the skeleton.
 */
using Core;
using UnityEngine;



/// <summary>
/// 天赋技能item
/// </summary>
public class TalentSkillItem : MonoBehaviour
{
    [SerializeField]
    protected UIImage m_icon = null;
    [SerializeField]
    protected Animator m_anima = null;
    [SerializeField]
    protected UIImage m_lockIcon = null;
    [SerializeField]
    protected GameObject m_skeleton = null;


    private TalentSkill m_skill;
    public TalentSkill Skill {
        set
        {
            m_skill = value;
            this.UpdateDisplay();
        }
        get { return m_skill; }
    }

    private void Start() {
        m_anima.speed = 0f;
    }

    /// <summary>
    /// 更新显示
    /// </summary>
    public void UpdateDisplay()
    {
        m_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_skill.t_icon);
        // The lock icon's parent is the whole overlay, and it is visible only while the skill is
        // locked.
        m_lockIcon.transform.parent.gameObject.SetActive(!m_skill.IsUnlock);
    }

    /// <summary>
    /// 解锁动画
    /// </summary>
    public void PlayerAnima() {
        m_skeleton.SetActive(true);
        m_lockIcon.gameObject.SetActive(false);
        m_anima.speed = 1f;
    }

    /// <summary>
    /// 动画结束监听
    /// </summary>
    public void AnimaComplete() {
        m_lockIcon.transform.parent.gameObject.SetActive(false);
        m_skeleton.SetActive(false);
    }

    public static TalentSkillItem Create(Transform parent, TalentSkill skill)
    {
        GameObject p = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/TalentSkillIcon.prefab", parent);
        TalentSkillItem item = p.GetComponent<TalentSkillItem>();
        item.Skill = skill;
        return item;
    }
}

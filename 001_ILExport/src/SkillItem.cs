/*
 * Shows one hero skill as a row with an icon, a name line with the level, a description and a
 * level-up button. Create instantiates the prefab, assigns the skill and stores the upgrade
 * callback. Assigning HeroSkill always redraws the row. The level-up button raises the callback
 * with the current skill.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using HotIL;
public class SkillItem : MonoBehaviour
{
    [SerializeField]
    protected SkillIcon m_skillIcon;
    [SerializeField]
    protected Text m_nameTxt;
    [SerializeField]
    protected Text m_descript;
    [SerializeField]
    protected UIButton m_levelupBtn;

    /// <summary>
    /// The setter is private, so only Create can set the callback. If it is null, the upgrade click
    /// does nothing.
    /// </summary>
    public CallBack<HeroSkill> Call { private set; get; }

    private HeroSkill m_heroSkil;

    /// <summary>
    /// Setting this calls UpdateDisplay at once, so the value must not be null.
    /// </summary>
    public HeroSkill HeroSkill
    {
        set
        {
            m_heroSkil = value;
            UpdateDisplay();
        }

        get { return m_heroSkil; }
    }

    /// <summary>
    ///升级按钮按下
    /// </summary>
    public void UpgradeButtonClick()
    {
        if (Call != null)
            Call(m_heroSkil);
    }

    /// <summary>
    /// 更新显示
    /// </summary>
    public void UpdateDisplay()
    {
        // Every field is rewritten from m_heroSkil. Calling this again after the skill changes
        // keeps the row current.
        m_skillIcon.Skill = m_heroSkil;
        m_nameTxt.text = Language.Trans("##1363", m_heroSkil.Name, m_heroSkil.Level);
        m_descript.text = m_heroSkil.Desc;
        // A skill at its maximum level hides the level-up button. Otherwise the button is shown,
        // and the red point on it is on only while the skill's upgrade condition is satisfied.
        if (m_heroSkil.IsMax())
        {
            m_levelupBtn.gameObject.SetActive(false);
        }
        else
        {
            m_levelupBtn.gameObject.SetActive(true);
            RedPointEx.Get(m_levelupBtn.gameObject, new Vector3(1, 0.5f, -5), new Vector3(1, 0.5f, 0)).EnablePoint = m_heroSkil.GetCondition().IsSatisfy();
        }
    }

    public static SkillItem Create(HeroSkill HeroSkill, CallBack<HeroSkill> call)
    {
        GameObject NewThing = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Hero/SkillItem.prefab", null, false);
        SkillItem item = NewThing.GetComponent<SkillItem>();
        // HeroSkill is assigned before Call, so the first redraw runs while Call is still unset;
        // UpdateDisplay does not read Call.
        item.HeroSkill = HeroSkill;
        item.Call = call;
        return item;
    }
}

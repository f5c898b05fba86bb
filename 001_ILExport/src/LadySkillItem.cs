/*
 * Displays one lady skill. Assigning Skill stores it and fills in the icon, name and description.
 * The lock icon and the item's raycast target are on only while the skill is locked, and clicking
 * shows a tip with the intimacy needed to unlock it.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
public class LadySkillItem : MonoBehaviour
{
    [SerializeField]
    private UIImage icon = null;
    [SerializeField]
    private UIText nameTxt = null;
    [SerializeField]
    private UIText descTxt = null;
    [SerializeField]
    private UIImage loclIcon = null;

    private LadySkill m_skill;
    public LadySkill Skill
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
        icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_skill.icon);
        nameTxt.text = m_skill.Name;
        descTxt.text = m_skill.Desc;
        // Unlocked skills hide the lock icon and stop catching raycasts on the item's own image.
        loclIcon.enabled = !m_skill.Unlock;
        GetComponent<UIImage>().raycastTarget = !m_skill.Unlock;
    }

    public void ClickHandler()
    {
        // The tip shows the skill's unlock intimacy, placed at the item's screen position.
        TipsDescCoontrol.Show(Language.Trans("##1662", m_skill.UnlockIntimacy)
            , m_skill.Name
            , UIManager.Instance.UICamera.WorldToScreenPoint(transform.position)
            , (byte)0, 70, TextAnchor.UpperCenter);
    }
}

/*
 * Pop-up panel that lists a lady's skills. ShowEnable stores the lady, toggles the panel's
 * GameObject, and, when showing, rebuilds one LadySkillItem per skill. CloseButtonClick hides the
 * panel and passes no lady.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Core;

public class LadySkillPanel : NetWorkCmdComponent
{
    [SerializeField]
    private LadySkillItem itemMode = null;
    [SerializeField]
    private ScrollRect scrollView = null;
    private Lady m_lady;
    public bool isShow = false;

    public void CloseButtonClick()
    {
        ShowEnable(false);
    }

    public void ShowEnable(bool enbale, Lady lady = null)
    {
        isShow = enbale;
        // The lady is overwritten even when hiding, so closing sets it to null.
        m_lady = lady;
        gameObject.SetActive(isShow);
        if (!isShow)
        {
            return;
        }
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        List<LadySkill> skills = m_lady.GetSkills();
        // Existing items are cleared before the rebuild, so opening the panel again does not
        // duplicate rows.
        UIUtils.ClearAll(scrollView.content);
        for (int i = 0; i < skills.Count; i++)
        {
            LadySkillItem item = GameObject.Instantiate(itemMode, scrollView.content, false);
            // Assigning Skill makes the item fill its own display.
            item.Skill = skills[i];
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {

    }
}

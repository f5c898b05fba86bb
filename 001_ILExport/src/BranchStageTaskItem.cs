/*
 * Shows one score-target task of a stage: its target value with comma grouping, its award icons,
 * and a progress text of current score over target. Assigning Task, as Create does, draws the
 * description and icons once. The progress text stays unset until SetIntegral is called, which the
 * stage panel does from UpdateRank. OnClick passes the task's guide id to the hint manager.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class BranchStageTaskItem : MonoBehaviour
{
    [SerializeField]
    private UIText m_desc = null;

    [SerializeField]
    private RectTransform m_awardPanel = null;

    [SerializeField]
    private UIText m_progress = null;

    private BranchStageIntegralTaskTarget task = null;

    public BranchStageIntegralTaskTarget Task
    {
        get
        {
            return task;
        }

        set
        {
            task = value;
            UpdateDisplay();

        }
    }

    private void UpdateDisplay()
    {
        m_desc.text = Language.Trans("##8715", Number2StringUtils.NumberFormatByChar(task.TargetValue,','));

        List<IDataDisplayIcon> icons = task.Award.GetAllAward();

        foreach (IDataDisplayIcon icon in icons)
        {
            // Each award icon is created straight into the award panel, so assigning Task again
            // adds icons on top of the existing ones.
            ActivityAwardIcon.Create(m_awardPanel, icon,0.4f,false,true, true);
        }

    }

    public void OnClick()
    {
        HintExtendManger.Instance.Hint(task.guideSid);
    }

    public void SetIntegral(int integral)
    {
        // For example, a score of 1500 and a target of 20000 are formatted as 1,500 and 20,000
        // before going into the translated progress text.
        m_progress.text = Language.Trans("##8224", Number2StringUtils.NumberFormatByChar(integral, ','), Number2StringUtils.NumberFormatByChar(task.TargetValue,','));
    }

  
    public static BranchStageTaskItem Create(Transform parent, BranchStageIntegralTaskTarget task)
    {

        BranchStageTaskItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/BranchStage/BranchStageTaskItem.prefab", parent, false).GetComponent<BranchStageTaskItem>();
        item.Task = task;

        return item;
    }
}

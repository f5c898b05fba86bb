/*
 * Draws one empire-task row and lets the player claim its reward. Assigning Task stores the target
 * and redraws it at once. UpdateDisplay fills in the description, points and comma-formatted
 * progress, switches the tip and button by state, and rebuilds the award icons. A click sends
 * RqtGetEmpireTaskAward only while the target is claimable. Create instantiates the prefab and
 * assigns Task, which gives the first draw.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class EmpireTaskActivityTaskItem : MonoBehaviour
{
    ///<summary>
    /// 任务描述
    ///</summary>
    [SerializeField, Header("任务描述")] private UIText m_desc = null;

    ///<summary>
    /// 进度描述
    ///</summary>
    [SerializeField, Header("进度描述")] private UIText m_progressTxt = null;

    ///<summary>
    /// 奖励panel
    ///</summary>
    [SerializeField, Header("奖励panel")] private Transform m_awardPanel = null;

    ///<summary>
    /// 领取按钮
    ///</summary>
    [SerializeField, Header("领取按钮")] private UIButton m_recivedBtn = null;

    ///<summary>
    /// 提示文字
    ///</summary>
    [SerializeField, Header("提示文字")] private GameObject m_tip = null;

    ///<summary>
    /// 积分文本
    ///</summary>
    [SerializeField, Header("积分文本")] private UIText m_integral = null;

    private EmpireTaskTarget task = null;

    public EmpireTaskTarget Task
    {
        get { return task; }
        set
        {
            task = value;
            UpdateDisplay(task);
        }
    }

    private void Awake()
    {
        m_recivedBtn.onClick.AddListener(SureOnClick);
    }

    /// <summary>
    /// The argument falls back to the stored task, so calling UpdateDisplay() with no argument
    /// redraws the current target; with neither one, the texts keep what they showed before.
    /// </summary>
    public void UpdateDisplay(EmpireTaskTarget task = null)
    {
        if (task == null)
            task = this.task;
        if (task == null)
            return;
        m_desc.text = task.Desc;
        m_integral.text = task.Integral.ToString();
        m_progressTxt.text = Language.Trans("##8224", Number2StringUtils.NumberFormatByChar(task.Value, ','), Number2StringUtils.NumberFormatByChar(task.TargetValue, ','));
        // Recived shows the tip and hides the button; CanRecived shows an enabled, non-grey
        // button; any other state shows a grey button that cannot be clicked.
        m_tip.SetActive(task.State == ActivityItemState.Recived);
        m_recivedBtn.gameObject.SetActive(task.State != ActivityItemState.Recived);
        m_recivedBtn.SetGray(task.State != ActivityItemState.CanRecived);
        m_recivedBtn.interactable = task.State == ActivityItemState.CanRecived;

        // Award icons are rebuilt on every redraw, after UIUtils.ClearAll on the panel.
        UIUtils.ClearAll(m_awardPanel, 1);
        var list = task.Award.GetAllAward();
        foreach (var item in list)
        {
            ActivityAwardIcon.Create(m_awardPanel, item, 0.4f, false, true, true, IconAnchor.MiddleLeft);
        }
    }

    private void SureOnClick()
    {
        // The state is checked again at click time, so a claim request is sent only while the
        // target is claimable.
        if (task.State == ActivityItemState.CanRecived)
            new RqtGetEmpireTaskAward(task).Exec();
    }

    public static EmpireTaskActivityTaskItem Create(Transform parent, EmpireTaskTarget task)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/EmpireTask/Items/EmpireTaskActivityTaskItem.prefab", parent, false);
        var difficuItem = go.GetComponent<EmpireTaskActivityTaskItem>();
        // Assigning through the property rather than the field triggers the first UpdateDisplay.
        difficuItem.Task = task;
        return difficuItem;
    }
}

/*
 * Activity panel for a multi-stage activity. It draws one entry per stage across a fixed strip,
 * plus the current stage's tasks, the countdowns, a progress bar and the rank texts. Setting
 * Activity builds the stage entries, and if the activity is still running it requests rank data,
 * whose reply reaches UpdateRank through HandlerNetWorkCmd. Each ServerTime command reruns
 * UpdateTime, which moves to a new current stage once the held one stops being current and
 * rebuilds the task rows. Clicking an entry opens the detail mask and highlights that entry, and
 * closing the mask clears all highlights.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;
public class BranchStagePanel : CommonActivityPanel
{
    [Header("阶段名字")]
    [SerializeField]
    private UIText m_stageName = null;

    [Header("阶段结束时间")]
    [SerializeField]
    private UIText m_stageEndTime = null;

    [Header("结束时间")]
    [SerializeField]
    private UIText m_endTime = null;

    [Header("阶段排名")]
    [SerializeField]
    private UIText m_stageRank = null;

    [Header("总排名")]
    [SerializeField]
    private UIText m_totalRank = null;

    [Header("积分文本")]
    [SerializeField]
    private UIText m_integralTxt = null;

    [Header("进度图片")]
    [SerializeField]
    private UIImage m_progress = null;

    [Header("描述panel")]
    [SerializeField]
    private Transform m_descPanel = null;

    [Header("任务容器")]
    [SerializeField]
    private RectTransform m_taskPanel = null;

    [Header("阶段详情")]
    [SerializeField]
    private StageDescMask m_mask = null;

    private List<BranchStageTaskItem> items = new List<BranchStageTaskItem>();
    private List<BranchStageDesc> descs = new List<BranchStageDesc>();


    private BranchStageModel currentModel = null;

    private Dictionary<int, BranchStageModel> models = null;

    /// <summary>
    /// This is set once a fresh lookup returns a stage that is not current. It is never reset
    /// afterwards, so stage switching stops for good.
    /// </summary>
    private bool activityIsOver = false;

    public override ushort ActivitySid
    {
        get
        {
            return activity.Sid;
        }
    }

    private BranchStage activity = null;

    public BranchStage Activity
    {
        get
        {

            return activity;
        }
        set
        {
            activity = value;
            UpdateDisplay();
        }
    }
    private void UpdateDisplay()
    {

        if (!activity.Over)
        {
            RqtGetBranchRank rqt = new RqtGetBranchRank(activity.Sid);
            rqt.Exec();
        }
        models = activity.Datas;
        // The entries share 630 units of width, divided by one less than the stage count. For
        // example, 4 stages give 210 each.
        float width = 630f / (models.Count-1);
        descs.Clear();
        foreach(BranchStageModel model in models.Values)
        {
            descs.Add(BranchStageDesc.Create(m_descPanel, model, OnClickModel, width));
        }
          
        // UpdateTime runs first so that InitUI has created the task rows before UpdateRank gives
        // them the score. A finished activity sends no request, so it draws its ranks straight
        // from the stored values.
        UpdateTime();
        if (activity.Over)
        {
            UpdateRank();
        }

    }

    protected override void Awake()
    {
        base.Awake();
        // ServerTime commands arrive in HandlerCmd and drive UpdateTime.
        this.RegistCmd("ServerTime", false, CmdPriority.Lowest);
        // When the mask closes, it calls back here to clear the entry highlights.
        m_mask.OnClickCall = OnCloseDetail;
    }
    protected void UpdateTime()
    {
        // The current stage is looked up again only when none is held or the held one has stopped
        // being current, for example when stage 2's end time passes.
        if (!activityIsOver &&
            (currentModel == null || !currentModel.IsCurrent()))
        {
            BranchStageModel model = activity.GetCurrentModel();
            // If even the fresh lookup is not current, the activity counts as finished, and the
            // stage countdown is blanked. InitUI still runs once with that model.
            if (!model.IsCurrent())
            {
                activityIsOver = true;
                m_stageEndTime.text = "--:--:--";
            }
            currentModel = model;
            InitUI();
        }

        if (activityIsOver)
        {
            // Once the activity is finished, this shows a countdown built from activity.Time while
            // EndTime is still ahead, and a fixed ended text after that.
            if (activity.EndTime > ServerDateSync.Instance.ServerUTC)
            {
                m_endTime.text = Language.Trans("##8794", Number2StringUtils.Number2Time_Ex(activity.Time - ServerDateSync.Instance.ServerUTC));
            }
            else
            {
                m_endTime.text = Language.Trans("##8738");
            }
        }
        else
        {
            m_stageEndTime.text = Language.Trans("##8710", Number2StringUtils.Number2Time_Ex(currentModel.EndTime - ServerDateSync.Instance.ServerUTC));
            m_endTime.text = Language.Trans("##8711", Number2StringUtils.Number2Time_Ex(activity.EndTime - ServerDateSync.Instance.ServerUTC));

            // Each stage gets an equal slice, 1/(entries-1), of the fill, and the current stage
            // adds the fraction of its own time that has passed. With 5 entries the slice is 0.25,
            // so stage 2 at its halfway point fills (2-1)*0.25 + 0.25*0.5 = 0.375.
            float width = 1f / (descs.Count - 1);
            m_progress.fillAmount = (currentModel.Stage - 1) * width + width * ((float)(ServerDateSync.Instance.ServerUTC - currentModel.StartTime) / (currentModel.EndTime - currentModel.StartTime));
        }


    }

    public void InitUI()
    {
        // Old task rows are removed from the container before the new stage's tasks are added.
        UIUtils.ClearAll(m_taskPanel);
        m_stageName.text = Language.Trans("##8716", currentModel.Desc);

        foreach (var desc in descs)
        {
            // Each entry's started marker is refreshed so that a newly begun stage shows as
            // started.
            desc.UpdateTime();
        }

        foreach(var task in currentModel.TaskList)
        {
            items.Add(BranchStageTaskItem.Create(m_taskPanel, task));
        }
    }

    public void OnClickIntegral()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.IntegralWindow, currentModel.GetIntegralDesc());
    }

    public void OnClickRankAward()
    {
        // The first argument is the current stage's rank awards and the second is the awards
        // stored under key 0. The byte cast keeps only the low 8 bits of StageSid.
        UIManager.Instance.ShowWindow(WINDOW_DEF.SwitchRankAwardWindow, activity.GetRankAwards((byte)currentModel.StageSid),activity.GetRankAwards(0));
    }

    public void OnClickRankList()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.BranchStageRankWindow, activity.Sid);
    }

    private void OnClickModel(BranchStageModel model)
    {
        // SetData returns false when the stage already shown was clicked again. In that case the
        // mask has closed itself and OnCloseDetail has already cleared the highlights, so only a
        // true result highlights the matching entry.
        if(m_mask.SetData(model))
        {
            foreach(var desc in descs)
            {
                desc.Selectd = desc.Model.StageSid == model.StageSid;
            }
        }
    }

    private void OnCloseDetail()
    {
        foreach (var desc in descs)
        {
            desc.Selectd = false;
        }
    }

    public override void SetActivity(ActivityType activity)
    {
        this.Activity = activity as BranchStage;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "ServerTime")
        {
            UpdateTime();
        }
    }

    public void UpdateRank()
    {
        // A rank below 1, such as 0, is shown as 100+.
        string rank = activity.TotalRank < 1 ? "100+" : activity.TotalRank.ToString();

        m_totalRank.text = Language.Trans("##8713", rank);
         rank = activity.StageRank < 1 ? "100+" : activity.StageRank.ToString();
        m_stageRank.text = Language.Trans("##8712", rank);
        m_integralTxt.text = Language.Trans("##8714", activity.Integral);

         
        // Passes the current score to each task row so its progress text updates.
        foreach (var task in items)
        {
            task.SetIntegral(activity.Integral);
        }

    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        // A branch rank reply refreshes the rank texts, while a history rank reply is only logged.
        if (requester is RqtGetBranchRank)
        {
            UpdateRank();
        }
        else if (requester is RqtGetBranchHistoryRank)
        {
            Debug.Log("打开历史排名窗口！");
        }
     
    }
    
    public static CommonActivityPanel Create()
    {
        // The panel is instantiated with no parent.
        return ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/BranchStage/BranchStagePanel.prefab").GetComponent<BranchStagePanel>();

    }

}

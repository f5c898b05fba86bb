/*
 * Renders one recommended mission card and forwards its buttons to that mission. Assigning
 * RecoMission, directly or through Refresh or Create, redraws the card at once, so the card shows
 * the last assigned mission. A null mission swaps in the empty placeholder instead.
 */
using UnityEngine;
using Core;
using System.Collections.Generic;
using UnityEngine.UI;

public class RecoMissionItem : MonoBehaviour
{
    [Header("推荐任务图标")]
    [SerializeField] UIImage m_icon = null;
    [Header("任务描述")]
    [SerializeField] UIText m_detail = null;
    [Header("奖励容器")]
    [SerializeField] UIScrollRect m_awardScroll = null;
    [Header("任务进度条")]
    [SerializeField] UIImage m_progress = null;
    [Header("任务进度值")]
    [SerializeField] UIText m_progressTxt = null;
    [Header("完成时任务进度条")]
    [SerializeField] GameObject m_completedBar = null;
    [Header("前往按钮")]
    [SerializeField] GameObject m_goBtn = null;
    [Header("领奖按钮")]
    [SerializeField] GameObject m_reciveBtn = null;
    [Header("有任务时")]
    [SerializeField] GameObject m_missiobObj = null;
    [Header("无任务时")]
    [SerializeField] GameObject m_noMissiobObj = null;

    float animTime = 0.3f;
    Mission mission = null;
    /// <summary>
    /// The setter is where redraws happen. Refresh and Create both go through it rather than
    /// calling UpdateDisplay.
    /// </summary>
    public Mission RecoMission
    {
        get
        {
            return mission;
        }
        set
        {
            mission = value;
            UpdateDisplay();
        }
    }

    void UpdateDisplay()
    {
        // Null hides the mission body and shows the placeholder, returning before any member of
        // mission is read.
        if(mission == null)
        {
            m_missiobObj.SetActive(false);
            m_noMissiobObj.SetActive(true);
            return;
        }
        m_noMissiobObj.SetActive(false);
        m_missiobObj.SetActive(true);
        m_detail.text = mission.Detailed;
        m_icon.sprite = mission.Icon;
        m_progress.fillAmount = mission.ProgressValue;
        m_progressTxt.text = mission.ProgressStr;
        m_completedBar.SetActive(mission.IsCompleted);
        m_goBtn.SetActive(!mission.IsCompleted);
        m_reciveBtn.SetActive(mission.IsCompleted);
        // Old award icons are cleared first so that repeated assignments do not stack icons left
        // over from earlier missions.
        UIUtils.ClearAll(m_awardScroll.content);
        List<IDataDisplayIcon> awards = mission.Reward.GetAllAward();
        // Horizontal scrolling is turned on only past four awards: five awards can scroll, four
        // stay fixed.
        m_awardScroll.horizontal = awards.Count > 4;
        foreach (IDataDisplayIcon award in awards)
            MissionAwardIcon.Create(m_awardScroll.content, award);
    }

    public void Refresh(Mission mission, bool useAnim = false)
    {
        RecoMission = mission;
    }

    /// <summary>
    /// 前往按钮
    /// </summary>
    public void OnClickGo()
    {
        mission.Go();
    }

    /// <summary>
    /// 领取按钮
    /// </summary>
    public void OnClickRecive()
    {
        new RqtReciveMissionAward(mission).Exec();
    }

    public void OnClickInfo()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MissionPreviewWindow, mission);
    }

    public static RecoMissionItem Create(Transform parent, Mission mission)
    {
        // The prefab is instantiated under parent, and the RecoMission assignment that follows
        // renders it.
        RecoMissionItem entry = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Mission/RecoMissionItem.prefab", parent).GetComponent<RecoMissionItem>();
        entry.RecoMission = mission;
        return entry;
    }

}

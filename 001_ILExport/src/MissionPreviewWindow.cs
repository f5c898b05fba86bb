/*
 * Preview window for a single mission. SetInitParams takes the mission from the first open
 * argument. Assigning it fills in the name, progress text and icon, plus one award item per reward
 * in a container that is cleared first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MissionPreviewWindow : UIWindow
{
    /// <summary>
    /// 任务图标
    /// </summary>
    [SerializeField, Header("任务图标")]
    private UIImage m_icon = null;

    /// <summary>
    /// 任务描述
    /// </summary>
    [SerializeField, Header("任务描述")]
    private UIText m_desc = null;

    /// <summary>
    /// 任务进度
    /// </summary>
    [SerializeField, Header("任务进度")]
    private UIText m_progress = null;

    /// <summary>
    /// 奖励容器
    /// </summary>
    [SerializeField, Header("奖励容器")]
    private RectTransform m_panel = null;

    private Mission mission = null;
    
    public Mission Mission
    {
        get { return mission; }
        set
        {
            mission = value;
            // Assigning redraws immediately, so the window shows the mission as it was at
            // assignment time.
            UpdateDisplay();
        }
    }

    private void UpdateDisplay()
    {
        m_desc.text = Mission.Name;
        m_progress.text = mission.ProgressStr;

        UIUtils.ClearAll(m_panel);
        List<IDataDisplayIcon> rewards = mission.Reward.GetAllAward();
        this.m_icon.sprite = mission.Icon;

        foreach (var item in rewards)
        {
            MissionAwardItem.Create(m_panel, item);
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        this.Mission = args[0] as Mission;
    }
}

/*
 * Displays one mission as a prefab row. Assigning Mission rebuilds the whole row through UpdateUI:
 * progress, a go or receive button depending on completion, the type name and icon, and a freshly
 * built list of award icons. Refresh can swap in a new mission behind a vertical
 * collapse-and-expand tween. Create instantiates the prefab under a parent and assigns the first
 * mission. The go button calls Mission.Go, the receive handler sends the award request, and
 * ClickInfo opens the preview window with the current mission.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;

/// <summary>
/// 单个任务的显示项
/// </summary>
public class MissionItem : MonoBehaviour {
    /// <summary>
    /// Shared by every item; each collapse or expand phase lasts 0.3 seconds, so an animated
    /// refresh takes 0.6 in total.
    /// </summary>
    static float animTime = 0.3f;

    /// <summary>
    /// 主线任务背景，动画折叠对象
    /// </summary>
    [SerializeField,Header("主线任务背景，动画折叠对象")]
    private RectTransform bg = null;

    /// <summary>
    /// 主线任务进行中背景
    /// </summary>
    [SerializeField,Header("主线任务进行中背景")]
    private GameObject bg1 = null;

    /// <summary>
    /// 主线任务已完成背景
    /// </summary>
    [SerializeField,Header("主线任务已完成背景")]
    private GameObject bg2 = null;

    /// <summary>
    /// 任务类型图标
    /// </summary>
    [SerializeField,Header("任务类型图标")]
    private UIImage type_icon = null;

    /// <summary>
    /// 任务类型名字
    /// </summary>
    [SerializeField,Header("任务类型名字")]
    private UIText type_name = null;

    [SerializeField]
    private GameObject infoObj = null;

    [SerializeField]
    private GameObject tipObj = null;

    /// <summary>
    /// 任务详情
    /// </summary>
    [SerializeField]
    private UIText m_detail = null;

    /// <summary>
    /// 任务进度条
    /// </summary>
    [SerializeField]
    private ProgressBar m_progress = null;

    /// <summary>
    /// 已完成标记
    /// </summary>
    [SerializeField]
    private GameObject completedBar = null;

    /// <summary>
    /// 前往按钮
    /// </summary>
    [SerializeField]
    private UIButton go_btn = null;

    /// <summary>
    /// 领取按钮
    /// </summary>
    [SerializeField]
    private UIButton recive_btn = null;
    
    /// <summary>
    /// 任务奖励列表
    /// </summary>
    [SerializeField]
    private UIScrollRect m_awardScroll = null;

    private MissionType _type;

    /// <summary>
    /// Yields 0 when no mission is set, so a lookup by a real Sid never matches an empty row.
    /// </summary>
    public ushort MissionSid { get { return Mission != null ? Mission.Sid : (ushort)0; } }

    private Mission _mission;
    public Mission Mission
    {
        get { return _mission; }
        // Every assignment redraws the row, including assigning the same mission again.
        set { _mission = value; UpdateUI(); }
    }
    #region Unity

    void Awake()
    {
        go_btn.onClick.AddListener(OnClickGo);

    }
    #endregion

    /// <summary>
    /// 点击领取按钮
    /// </summary>
    public void OnClickRecive()
    {
        new RqtReciveMissionAward(Mission).Exec();
        // The button stays locked until the next UpdateUI, which re-enables it when a mission is
        // assigned again.
        recive_btn.interactable = false;
        recive_btn.SetGray(true);
    }

    #region Method

    /// <summary>
    /// 刷新任务项UI
    /// </summary>
    private void UpdateUI()
    {
        // With no mission the row keeps whatever it showed before.
        if (_mission == null) return;

        recive_btn.interactable = true;
        recive_btn.SetGray(false);

        m_detail.text = _mission.NameProgressStr;
        m_progress.Percent = _mission.ProgressValue;
        completedBar.SetActive(_mission.IsCompleted);
        bool isCompleted = _mission.IsCompleted;

        go_btn.gameObject.SetActive(!isCompleted);
        bg1.SetActive(!isCompleted);
        recive_btn.gameObject.SetActive(isCompleted);
        bg2.SetActive(isCompleted);
        // Type data is looked up from config using the mission's type cast to ushort.
        _type = BaseConfig<MissionType, MissionTypeFactory>.CreateEntity((ushort)_mission.Type);

        type_name.text = Language.Trans(_mission.IsCompleted ? "##BtnGreen" : "##BtnYellow", _type.Name);
        type_icon.sprite = _type.Icon;

        // Old award icons are removed first so that repeated updates do not stack icons.
        UIUtils.ClearAll(m_awardScroll.content);
        List<IDataDisplayIcon> AwardList = _mission.Reward.GetAllAward();
        // Horizontal scrolling is on only with more than three awards: four awards scroll, while
        // three stay fixed.
        m_awardScroll.horizontal = AwardList.Count > 3;
        foreach (IDataDisplayIcon display in AwardList)
            MissionAwardIcon.Create(m_awardScroll.content, display);
    }
    /// <summary>
    /// 刷新任务
    /// </summary>
    public void Refresh(Mission mission, bool useAnim = false) {
        if (useAnim) {
            // The new mission is applied only once the background has fully collapsed, so the
            // content changes while hidden and then expands back to full height.
            bg.DOScaleY(0, animTime).OnComplete(() => {
                Mission = mission;
                bg.DOScaleY(1, animTime);
            });
        } else {
            Mission = mission;
        }
    }
    /// <summary>
    /// 点击任务条目 立刻参与任务
    /// </summary>
    public void OnClickGo()
    {        
        Mission.Go();
    }

    /// <summary>
    /// 点击展开任务详细
    /// </summary>
    public void ClickInfo()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MissionPreviewWindow, Mission);
    }
    public static MissionItem Create(Transform parent, Mission mission) {
        GameObject obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Mission/MissionItem.prefab", parent, false);
        MissionItem item = obj.GetComponent<MissionItem>();
        item.Mission = mission;
        return item;
    }

    #endregion
}

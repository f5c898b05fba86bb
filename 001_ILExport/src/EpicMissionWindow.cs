/*
 * Window for the current epic chapter. Start reads the chapter from the player's manager, and
 * assigning Chapter rebuilds the award icons and mission rows. UpdateState greys or enables the
 * reward button and starts or stops the icon animations from chapter completion. Once Start has
 * registered them, a RefreshEpicMission command carrying a Mission updates that row and then the
 * chapter state. The same command with no arguments, or PlayerLogin, re-evaluates the chapter
 * state only. A click whose entered object is the window itself closes it.
 */
using System.IO;
using Core;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class EpicMissionWindow : UIWindow, IPointerClickHandler
{
    [SerializeField]
    [Header("奖励Panel")]
    private Transform m_awardPanel = null;


    [SerializeField]
    [Header("任务Panel")]
    private Transform m_missionPanel = null;

    [Header("领奖按钮")]
    [SerializeField]
    private UIButton m_reciveBtn = null;

    [SerializeField]
    [Header("章节数")]
    private UIText m_chapterTxt = null;

    [SerializeField]
    [Header("描述")]
    private UIText m_desc = null;

    /// <summary>
    /// 奖励存储列表
    /// </summary>
    private List<ActivityAwardIcon> awardIcons = new List<ActivityAwardIcon>();

    /// <summary>
    /// 任务字典
    /// </summary>
    private Dictionary<ushort, EpicMissionItem> missionDict = new Dictionary<ushort, EpicMissionItem>();
    
    /// <summary>
    /// 当前章
    /// </summary>
    private EpicMissionChapter chapter = null;

    public EpicMissionChapter Chapter
    {
        get { return chapter; }
        set
        {
            chapter = value;
            UpdateDisplay();
        }
    }

    protected override void Start()
    {
        base.Start();
        Chapter = Player.Instance.EpicMissionMgr.Chapter;
        this.RegistCmd("RefreshEpicMission");
        this.RegistCmd("PlayerLogin");
    }

    private void UpdateDisplay()
    {

        // A null chapter means the epic missions are over: the reward button is greyed and
        // disabled and no rows or icons are rebuilt.
        if(chapter == null)
        {
            Debug.Log("史诗任务结束！");
            m_reciveBtn.SetGray(true);
            m_reciveBtn.interactable = false;
            return;
        }



        titleText.text = chapter.Title;
        m_desc.text = chapter.Desc;
        m_chapterTxt.text = Language.Trans("##8810", Chapter.Sid, Player.Instance.EpicMissionMgr.ChapterCount);

        // Old children and both lookups are cleared before rebuilding, so a reassigned chapter
        // leaves no stale rows and Add does not clash with the previous chapter's sids; a sid
        // repeated within one chapter would still make Add throw.
        UIUtils.ClearAll(m_awardPanel);
        UIUtils.ClearAll(m_missionPanel);
        awardIcons.Clear();
        missionDict.Clear();


        List<IDataDisplayIcon> awards = chapter.Award.GetAllAward();
        foreach (IDataDisplayIcon award in awards)
        {
            awardIcons.Add(ActivityAwardIcon.Create(m_awardPanel, award, .75f));
        }

        // Backgrounds alternate starting with long: the first, third and fifth missions get the
        // long background, the second and fourth the short one.
        bool longBg = true;
        foreach (var item in chapter.Missions)
        {
            missionDict.Add(item.Sid, EpicMissionItem.Create(m_missionPanel, item, longBg));
            longBg = !longBg;
        }

        UpdateState();
    }

    private void UpdateState()
    {
        if (chapter == null)
            return;
        var isCompleted = chapter.IsCompleted;
        m_reciveBtn.SetGray(!isCompleted);
        m_reciveBtn.interactable = isCompleted;
        if (isCompleted)
        {
            foreach (ActivityAwardIcon icon in awardIcons)
            {
                icon.Icon.ShowAnima();
            }
        }
        else
        {
            foreach (ActivityAwardIcon icon in awardIcons)
            {
                icon.Icon.HideAnima();
            }
        }
    }

    private void UpdateState(Mission mission)
    {
        // Missions that have no row in the current chapter are ignored, so a refresh for them
        // changes nothing on screen.
        if(missionDict.ContainsKey(mission.Sid))
        {
            missionDict[mission.Sid].UpdateState();
            UpdateState();
        }
    }

    public void OnClick()
    {
        new RqtRecivedEpicReward(chapter).Exec();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "PlayerLogin")
        {
            UpdateState();
        }
        else if( cmd == "RefreshEpicMission")
        {
            if(args.Length < 1)
            {
                UpdateState();
            }
            else
            {
                UpdateState(args[0] as Mission);
            }
        }
    }

    /// <summary>
    /// pointerEnter equals this window's object only when the click lands on the window's own
    /// background rather than on a child, so clicks on content leave it open.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.pointerEnter == gameObject)
        {
            Close();
        }
    }

    
}

/*
 * Popup for the timed gift, with a random recharge activity shown as a side link. Awake subscribes
 * to "TimeGift_Update" and "ServerTime", wires the buttons and fills both parts. Server-time ticks
 * refresh the countdown until the gift can be claimed, and then InitTimeGift shows the award view.
 * The claim button sends RqtRecivedTimeGift, and the window changes only when a TimeGift_Update
 * arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Core;

public class TimeGiftWindow : UIWindow, IPointerClickHandler {
    [Header("礼包图标")]
    [SerializeField]
    AwardIcon m_icon = null;

    [Header("倒计时文本")]
    [SerializeField]
    UIText m_time = null;

    [Header("领取按钮")]
    [SerializeField]
    UIButton m_reciveBtn = null;

    [Header("礼包描述")]
    [SerializeField]
    UIText m_desc = null;

    [Header("活动图标")]
    [SerializeField]
    UIImage m_activityIcon = null;

    [Header("活动名字")]
    [SerializeField]
    UIText m_activityName = null;

    [Header("活动按钮")]
    [SerializeField]
    UIButton m_activityBtn = null;

    [Header("奖励对象")]
    [SerializeField]
    GameObject m_awardObj = null;

    [Header("提示对象")]
    [SerializeField]
    GameObject m_tipObj = null;

    /// <summary>
    /// True while the award view is shown, which makes UpdateTime skip countdown work.
    /// </summary>
    bool waitRecived = false;

    public ActivityType Activity { get; private set; }

    protected override void Awake() {
        base.Awake();

        this.RegistCmd("TimeGift_Update");
        this.RegistCmd("ServerTime");

        backButton.onClick.AddListener(Close);
        m_reciveBtn.onClick.AddListener(OnClickRecive);
        m_activityBtn.onClick.AddListener(OnClickActivity);

        InitTimeGift();
        InitActivityIcon();
    }

    void InitTimeGift () {
        var b = Player.Instance.TimeGiftMgr.CanRecived;

        // Only the first award in the gift's list is shown.
        var award = Player.Instance.TimeGiftMgr.Award.GetAllAward()[0];

        m_icon.Award = award;
        m_desc.text = award.GetName() + "×" + award.GetCount();
        
        // A claimable gift shows the award object; otherwise the tip object and the countdown are
        // shown.
        waitRecived = b;
        m_tipObj.SetActive(!b);
        m_awardObj.gameObject.SetActive(b);

        if (!b) {
            UpdateTime();
        }
    }

    void InitActivityIcon () {
        var list = Player.Instance.CommonActivityMgr.GetRecharge(true);

        if (list.Count > 0) {
            // Random.Range with int arguments excludes its upper bound, so any index from 0 to
            // Count - 1 can be chosen.
            Activity = list[Random.Range(0, list.Count)];
            m_activityIcon.sprite = Activity.Icon;
            m_activityName.text = Activity.Name;
        }
        else {
            // With no recharge activity, Activity stays null and a clicked activity button opens
            // the gold pay page.
            m_activityName.text = Language.Trans("##8648");
        }
    }

    void UpdateTime () {
        if (waitRecived) return;

        if (Player.Instance.TimeGiftMgr.CanRecived) {
            InitTimeGift();
        }
        else {
            m_time.text = Player.Instance.TimeGiftMgr.ResidueTime;
        }
    }

    void OnClickRecive () {
        new RqtRecivedTimeGift().Exec();
    }

    void OnClickActivity () {
        if (Activity == null) {
            UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, PayWindow.PageIndex.Gold);
        }
        else {
            UIManager.Instance.ShowWindow(WINDOW_DEF.ActivityCommonWindow, Activity.Sid);
        }

        Close();
    }

    public override void HandlerCmd (string cmd, params object[] args) {
        base.HandlerCmd(cmd, args);

        if (cmd == "ServerTime") {
            UpdateTime();
        }
        else if(cmd == "TimeGift_Update") {
            InitTimeGift();
        }
    }

    public override void RealyClose () {
        base.RealyClose();

        CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", this);
    }

    public void OnPointerClick (PointerEventData eventData) {
        // Only a click whose pointerEnter is the window root, such as the background, closes the
        // window; clicks on child objects do not.
        if (eventData.pointerEnter == gameObject) {
            this.Close();
        }
    }
    
}

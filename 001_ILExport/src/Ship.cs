/*
 * Shows a timed gift on the main scene as either a claimable gift icon or a countdown text. Start
 * caches the icon's RectTransform, sets the first state through InitGift and subscribes to the
 * "ServerTime" and "TimeGift_Update" commands. Each server-time tick goes through UpdateTime,
 * which refreshes the countdown or switches to the icon once the gift becomes claimable. A gift
 * update re-runs InitGift to decide again which object is shown.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;
using DG.Tweening;

public class Ship : CmdComponent {
    RectTransform content = null;

    [Header("礼包/时间父对象")]
    [SerializeField]
    Transform m_giftParent = null;

    [Header("礼包图标")]
    [SerializeField]
    GameObject m_giftObj = null;

    [Header("时间文本对象")]
    [SerializeField]
    GameObject m_timeObj = null;

    [Header("时间文本")]
    [SerializeField]
    UIText m_timeTxt = null;


    RectTransform giftRt = null;
    /// <summary>
    /// Set true once UpdateTime has switched to the icon, so later ticks skip all work; only
    /// InitGift clears it, and only when the gift is not claimable.
    /// </summary>
    bool waitRecived = false;

    public const float giftSize = 1.2f;

    void InitGift () {
        bool can = Player.Instance.TimeGiftMgr.CanRecived;
        m_giftObj.SetActive(can);
        m_timeObj.SetActive(!can);

        if (!can) {
            waitRecived = false;
            UpdateTime();
        }
    }

    void StartAnim () {
        giftRt.DOPunchRotation(new Vector3(0, 0, 45), 1f, 5, 1f).OnComplete(() => {
            this.DelayTime(0.3f, f => {
                StartAnim();
            }, true);
        });
    }

    void Start () {
        giftRt = m_giftObj.transform as RectTransform;
        InitGift();
        this.RegistCmd("ServerTime");
        this.RegistCmd("TimeGift_Update");
    }

    void UpdateScale () {
        var s = content.localScale;
        Vector3 scale = new Vector3(giftSize / (s.x > 0.001f ? s.x : 1), giftSize / (s.y > 0.001f ? s.y : 1), giftSize / (s.z > 0.001f ? s.z : 1));
        m_giftParent.localScale = scale;
    }

    void UpdateTime () {
        // While the icon is already shown there is no countdown left to refresh.
        if (waitRecived) return;

        if (Player.Instance.TimeGiftMgr.CanRecived) {
            m_giftObj.SetActive(true);
            m_timeObj.SetActive(false);
            // Later ServerTime ticks return early until a TimeGift_Update resets the flag.
            waitRecived = true;
        }
        else {
            m_timeTxt.text = Player.Instance.TimeGiftMgr.ResidueTime;
        }
    }

    public override void HandlerCmd (string cmd, params object[] args) {
        if (cmd == "ServerTime") {
            UpdateTime();
        }
        else if (cmd == "TimeGift_Update") {
            InitGift();
        }
    }
}

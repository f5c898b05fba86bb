/*
 * One reward entry of the cumulative login activity. It shows the day requirement, the first
 * award's icon, and a cover once the reward is received. A click sends RqtGetTotalLogin when the
 * reward can be claimed, and otherwise shows a tip for the icon. Create instantiates the entry
 * under a parent, fills it, and sets the background.
 */
using Core;
using UnityEngine;

public class TotalLoginItem : MonoBehaviour
{
    [SerializeField]
    [Header("天数描述")]
    private UIText m_dayTxt = null;
    [SerializeField]
    [Header("奖励图标")]
    private ActivityAwardIcon m_icon = null;

    [Header("领取覆盖")]
    [SerializeField] private RecivedCover m_cover = null;

    [Header("奖励背景")]
    [SerializeField] private GameObject m_bg = null;

    private TotalLoginTarget target = null;

    private void Awake()
    {
        // Requires a UIButton on the same GameObject.
        this.GetComponent<UIButton>().onClick.AddListener(OnClick);
    }
    /// <summary>
    /// 更新状态
    /// </summary>
    /// <param name="target"></param>
    public void UpdateState(TotalLoginTarget target)
    {
        // CanRecived highlights the icon. Recived grays it and shows the cover. Any other state
        // does neither.
        m_icon.Light = target.State == ActivityItemState.CanRecived;
        m_icon.SetGray(target.State == ActivityItemState.Recived, true);
        m_cover.Show = target.State == ActivityItemState.Recived;
    }

    public void SetData(TotalLoginTarget totalLoginTarget)
    {
        target = totalLoginTarget;
        // Only the first award is shown, so an empty award list throws.
        m_icon.Award = target.Award.GetAllAward()[0];
        m_dayTxt.text = Language.Trans("##8651", totalLoginTarget.target);
        UpdateState(target);
    }

    /// <summary>
    /// 点击处理
    /// </summary>
    private void OnClick()
    {
        if (target.State == ActivityItemState.CanRecived)
        {
            new RqtGetTotalLogin(target).Exec();
        }
        else
        {
            TipsDescCoontrol.Show(m_icon.Icon);
        }
    }

    /// <summary>
    /// 创建条目
    /// </summary>
    public static TotalLoginItem Create(Component parent, TotalLoginTarget target, bool showBg)
    {
        TotalLoginItem item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/TotalLogin/TotalLoginAwardItem.prefab", parent.transform, false).GetComponent<TotalLoginItem>();
        item.SetData(target);
        // The background is set after SetData and is not changed by later state updates.
        item.m_bg.SetActive(showBg);
        return item;
    }
}

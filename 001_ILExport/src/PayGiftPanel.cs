/*
 * Holds every gift-pack page in a looping pager, with one indicator dot per page. UpdateData
 * builds a page for each gift in the player's gift manager, or shows a warning text when there are
 * none, then marks the dot for the starting index and pages to it. Page-change events from the
 * controller move the active dot. A "Pay_Complete" command finds the page for the paid id, lowers
 * its remaining count and refreshes the gift manager.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PayGiftPanel : PagePanel
{
    #region UI和参数

    [SerializeField]
    private PageLoopController controller = null;
    [SerializeField]
    GameObject pointObj = null;
    [SerializeField]
    Transform pointParent = null;
    [SerializeField]
    Transform gift_Panel = null;
    [SerializeField]
    Transform warning_Panel = null;
    [SerializeField]
    UIText warning_Txt = null;

    UIToggle[] points = null;
    private UIToggle lastPoint = null;

    List<PayGiftPage> pageList;

    #endregion

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Pay_GetGiftData");
        // Only Changed events are handled. The page value is used directly as the dot index.
        controller.Listener = (pageEvent, page) =>
        {
            if (pageEvent == PageEvent.Changed)
            {
                SetPoint(page);
            }
        };
        pageList = new List<PayGiftPage>();
        this.RegistCmd("Pay_Complete");
    }

    private void Start()
    {
        Player.Instance.GuideCensusManager.SendCensus(105);
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        UpdateData();
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="index">定位的索引</param>
    public void UpdateData(int index = 0)
    {
        // Each call creates a new page for every gift and appends it to both the controller and
        // pageList.
        List<PayGift> gifts = Player.Instance.PayGiftManager.GiftDataList;
        if (gifts.Count > 0)
        {
            warning_Panel.gameObject.SetActive(false);
            gift_Panel.gameObject.SetActive(true);
            for (int i = 0; i < gifts.Count; i++)
            {
                PayGiftPage page = PayGiftPage.Create(gifts[i]);
                controller.AddPage(page.transform as RectTransform);
                pageList.Add(page);
            }
            // The dots are rebuilt from the controller's page count, so they must be created after
            // the pages are added and before SetPoint.
            CreatePoints();
            SetPoint(index);
            // Index 0 is where the controller starts, so it only pages when another index is
            // requested.
            if (index != 0)
            {
                controller.PageTo(index);
            }
        }
        else
        {
            warning_Panel.gameObject.SetActive(true);
            gift_Panel.gameObject.SetActive(false);
            warning_Txt.text = Language.Trans("##3185");
        }
    }
    /// <summary>
    /// 根据数据大小创建轮播圆点
    /// </summary>
    private void CreatePoints()
    {
        UIUtils.ClearAll(pointParent, 1);
        int length = controller.Length;
        points = new UIToggle[length];
        for (int i = 0; i < length; i++)
        {
            // The pointObj template is cloned and activated for each page.
            GameObject _point = Instantiate<GameObject>(pointObj.gameObject, pointParent, false);
            _point.SetActive(true);
            points[i] = _point.GetComponent<UIToggle>();
        }
    }
    /// <summary>
    /// 设置圆点
    /// </summary>
    /// <param name="index">需要激活的圆点索引</param>
    public void SetPoint(int index)
    {
        // Indexes past the last dot are ignored. Turning off the previous dot keeps exactly one
        // dot on.
        if (index < points.Length)
        {
            if (lastPoint != null)
                lastPoint.isOn = false;
            points[index].isOn = true;
            lastPoint = points[index];
        }
    }
    /// <summary>
    /// 更新每一页的可购买次数
    /// </summary>
    /// <param name="payId">支付id</param>
    private void UpdatePagePayCount(ushort payId)
    {
        // Only the first page with a matching pay id is updated.
        for (int i = 0; i < pageList.Count; i++)
        {
            PayGiftPage page = pageList[i];
            if (page.PayGift.PayId == payId)
            {
                page.ReducePayCount();
                Player.Instance.PayGiftManager.Refresh();
                break;
            }
        }
    }
    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Pay_Complete")
        {
            // Going through ToString accepts any boxed numeric argument. Text that is not a number
            // in the ushort range throws.
            ushort payId = ushort.Parse(args[0].ToString());
            UpdatePagePayCount(payId);
        }
    }

    /// <summary>
    /// Moves the pager one page back; the front button below moves one page forward.
    /// </summary>
    public void BackBtnOnClick()
    {
        controller.PageForward();
    }
    public void FrontBtnOnClick()
    {
        controller.PageNext();
    }

    public static PayGiftPanel Create()
    {
        Transform obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/Pay/Gift/PayGiftPanel.prefab").transform;
        return obj.GetComponent<PayGiftPanel>();
    }
}

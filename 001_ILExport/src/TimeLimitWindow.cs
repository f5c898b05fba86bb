/*
 * A window that lists time-limited activities and shows a carousel of banners that pages by
 * itself. Start asks the server for the list, and the "Activity_TimeLimit_Get" command delivers it
 * to UpdateDataList, which rebuilds the items and banner pages and stores the earliest activity
 * time. Each "ServerTime" command asks again once server time passes that stored time, and
 * isRequest keeps a second request from starting while one is pending. Update advances the
 * carousel every pageTime seconds unless a pointer is down, a drag is running or a request is
 * pending; every page change resets the timer and moves the dot indicator.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Core;

#pragma warning disable 0649

public class TimeLimitWindow : UIWindow, IPointerDownHandler, IPointerUpHandler {
    /// <summary>
    /// Set by SetInitParams; when it is Building, closing the window sends the back-from-building
    /// command.
    /// </summary>
    protected OpenSource _openSource;

    public enum OpenSource : int
    {
        Building = 0,
        Menu = 1,
    }

    #region UI组件

    [SerializeField]
    RectTransform bottom_Panel = null;
    [SerializeField]
    PageLoopController m_pageview = null;
    [SerializeField]
    UIScrollRect m_pageScroll = null;
    [SerializeField]
    RectTransform PointViewGroup = null;
    #endregion

    #region 成员变量

    // 下一次刷新活动时间
    int refreshTime = 0;
    
	// 指针按下
	bool pointDown = false;
	// 在拖动
    bool beginDrag = false;

	// 持续时间
	float duration = 0;
	// 图片展示时间
	float pageTime = 2.5f;

    List<ChoosePoint> points = new List<ChoosePoint>();
    List<TimeLimitItem> itemList = new List<TimeLimitItem>();
    List<TimeLimitShowItem> banners = new List<TimeLimitShowItem>();

    // 是否请求
    bool isRequest = false;

    // 切页
    byte currentType = 0;
    #endregion

	#region unity life
	protected override void Awake ()
	{
		base.Awake ();
		backButton.onClick.AddListener (Close);

		// A drag on the page scroll sets beginDrag, which holds auto-paging until the drag ends.
		m_pageScroll.BeginDrag += OnBeginDrag;
		m_pageScroll.EndDrag += OnEndDrag;

		//监听页签改变;
		m_pageview.Listener += PageViewEventHandler;
    }

	protected override void Start ()
	{
		base.Start ();
        Player.Instance.GuideCensusManager.SendCensus(106);
        RequestData();
		ExtensionICmdReceiver.RegistCmd (this, "Activity_TimeLimit_Get", false, CmdPriority.FIRST);
        ExtensionICmdReceiver.RegistCmd(this, "FixedActivityRefresh");
        ExtensionICmdReceiver.RegistCmd(this, "ServerTime");
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        if (args.Length > 0)
        {
            // Only the first argument is read; with no arguments, the window counts as opened from
            // the menu.
            _openSource = (OpenSource)args[0];
        }
        else
        {
            _openSource = OpenSource.Menu;
        }
    }

    void Update ()
	{
		UpdatePointViewGroup ();
	}
	#endregion

	#region data func
	void RequestData()
	{
        // Blocks overlapping requests; the flag is cleared only when a non-empty list arrives.
        if (isRequest) return;
        isRequest = true;
        new NetGetTimeLimitData(0).Exec();
	}

	void UpdateDataList(List<TimeLimitData> datas)
	{
		//1.刷新列表
        UIUtils.ClearAll(bottom_Panel);
        // refreshTime becomes the smallest Time in the list, e.g. times 500, 300, 800 give 300. An
        // empty list leaves no banner and has no time to ask again at, so isRequest stays set: no
        // further request and no auto-paging while the window is open.
        if (datas.Count == 0)
        {
            UpdateActivePage(datas);
            return;
        }
        refreshTime = datas[0].Time;
        for (int i = 0; i < datas.Count; i++)
        {
            if (i != 0)
            {
                if (refreshTime > datas[i].Time)
                {
                    refreshTime = datas[i].Time;
                }
            }
            // Each item reports its type on click, and the FixedActivityRefresh case compares that
            // type before opening the fixed activity window.
            TimeLimitItem.Create(bottom_Panel, datas[i], OnClickItem);
        }
		//2.刷新轮播图数据
		UpdateActivePage(datas);
        // Cleared only after both rebuilds, so auto-paging and ServerTime checks resume with the
        // new pages already in place.
        isRequest = false;
	}

	void OnClickItem(byte type)
	{
		currentType = type;
	}

	void UpdateActivePage(List<TimeLimitData> datas)
	{
		UIUtils.ClearAll (PointViewGroup);

        // The old banners' pages go first, so a list asked again replaces them.
        foreach (TimeLimitShowItem banner in banners)
            m_pageview.RemovePage(banner.GetRectTransform());
        banners.Clear();
        points.Clear();
        for (int i = 0; i < datas.Count; i++)
        {
            TimeLimitShowItem bannerItem = null;
            // Fixed activities use the generic banner; other activities pick their banner layout
            // by Sid.
            if (datas[i] is FixedActivityData)
            {
                bannerItem = TimeLimitShowItem.Create(datas[i]);
            }
            else
            {
                switch (datas[i].Sid)
                {
                    case 1:
                        bannerItem = TimeLimitShowItem.CreateBanner1(datas[i]);
                        break;
                    case 2:
                        bannerItem = TimeLimitShowItem.CreateBanner2(datas[i]);
                        break;
                    case 3:
                        bannerItem = TimeLimitShowItem.CreateBanner3(datas[i]);
                        break;
                }
            }
            banners.Add(bannerItem);
            m_pageview.AddPage(bannerItem.GetRectTransform());
            // Only the first dot starts out selected; PageViewEventHandler moves the selection
            // after that.
            points.Add(ChoosePoint.Create(PointViewGroup, i == 0));
        }
        // Removing every page leaves the view on no page; it starts again on the first.
        m_pageview.SetPage(0);
	}

	void UpdatePointViewGroup()
	{
		if (pointDown || beginDrag || isRequest)
			return;

		duration += Time.deltaTime;
		if (duration >= pageTime)
		{
			duration = 0;
			// Wraps from the last page to the first; for example, with 3 pages, page 2 goes to
			// (2+1)%3 = 0.
			m_pageview.PageTo ((m_pageview.CurrentPage + 1) % m_pageview.Length);
		}
    }
	#endregion

	#region pageview callback

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        switch (cmd)
        {
            case "Activity_TimeLimit_Get":
                // args[0] must be a List<TimeLimitData>, otherwise the cast throws.
                UpdateDataList((List<TimeLimitData>)args[0]);
                break;
            case "FixedActivityRefresh":
                // Opens the fixed activity window only when the refresh is for the type last
                // clicked here; args[0] is unboxed as a byte and args[1] is passed on.
                if (currentType == (byte)args[0])
                {
                    UIManager.Instance.ShowWindow(WINDOW_DEF.FixedActivityWindow, args[1]);
                }
                break;
            case "ServerTime":
                if (isRequest) break;
                // refreshTime is compared directly with server UTC; for example, refreshTime 300
                // and server time 301 start a new request.
                if (refreshTime < ServerDateSync.Instance.ServerUTC)
                {
                    RequestData();
                }
                break;
            default:
                break;
        }
    }

    //PageView事件回调
    void PageViewEventHandler (PageEvent p, int pageIndex)
    {
        // Any page change, manual or automatic, restarts the auto-page countdown.
        duration = 0;
		for (int i = 0; i < points.Count; i++)
		{
			points [i].Choosed = i == pageIndex;
		}
    }

	int GetPage(RectTransform rectTransform)
	{
		for (int i = 0; i < banners.Count; i++) {
			// Returns the banner index; a transform that is no banner also gives 0, the same as
			// the first banner.
			if (rectTransform == banners [i].GetRectTransform ())
			{
				return i;
			}
		}
		return 0;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
        // Only a press that lands on the page view's first child holds the carousel still; a press
        // anywhere else leaves pointDown false.
        if (eventData.pointerEnter == m_pageview.transform.GetChild(0).gameObject)
        {
            pointDown = true;
        }
    }
	public void OnPointerUp(PointerEventData eventData)
	{
		// Any release clears the flag, wherever the press began.
		pointDown = false;
	}
	public void OnBeginDrag(PointerEventData eventData)
	{
		beginDrag = true;
	}
	public void OnEndDrag(PointerEventData eventData)
	{
		beginDrag = false;
	}
	#endregion

    public override void RealyClose()
    {
        base.RealyClose();
        // Tells the main scene the window has closed when it was opened from a building.
        if (_openSource == OpenSource.Building)
        {
            CMDCenter.DispatchCmd(CMDDef.MainScene_BackFromBuildingWindow, this);
        }
    } 
}

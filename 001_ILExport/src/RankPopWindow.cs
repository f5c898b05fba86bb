/*
 * Shows a ranking popup whose headers and columns come from a Ranking config looked up by sid,
 * with optional paging. Init, called from SetInitParams, sets up the view and asks the caller for
 * page 1 through an Action<int,int>; results arrive later as a "RankPageRefresh" command, which
 * stores the list and rebuilds or extends the rows. In paging mode, pulling the scroll past its
 * end latches CanRefresh, a periodic Check turns that latch into a GetPage request, and Refreshing
 * blocks further requests until the matching command comes back.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Core;
using UnityEngine.Events;

public class RankPopWindow : UIWindow
{
    [Header("排名信息容器"),SerializeField]
    private UIScrollRect scroll = null;
    [Header("排名标题"), SerializeField]
    private UIText rankTitle = null;
    [Header("头像标题"), SerializeField]
    private UIText headTitle = null;
    [Header("名字标题"), SerializeField]
    private UIText nameTitle = null;
    [Header("值的标题"), SerializeField]
    private UIText valueTitle = null;
    [Header("值的标题"), SerializeField]
    private UIText tip = null;
    [Header("自己的排名"), SerializeField]
    private RankPopItem  ownRank = null;
    [Header("提示"), SerializeField]
    private GameObject tipState = null;
    [SerializeField]
    private CanvasGroup canvas = null;
    private List<RankPopItem> items = new List<RankPopItem>();

    public const byte FIGHT_RANK = 0;
    public const byte OTHER_RANK = 1;

    public bool Refreshing
    {
        get;
        private set;
    }
    public bool CanRefresh
    {
        get;
        private set;
    }
    /// <summary>
    /// 当前排行榜类型
    /// </summary>
    private byte type = 0;
    /// <summary>
    /// 排名
    /// </summary>
    public Ranking Ranking
    {
        get;
        private set;
    }

    private RankDataList _rankDataList;

    /// <summary>
    /// 值显示类型 1 = 个人头像 2 =军团图标
    /// </summary>
    public const byte Personal = 1;
    public const byte Legion = 2;

    /// <summary>
    /// 排行榜数据列表
    /// </summary>
    public RankDataList RankDataList
    {
        get { return _rankDataList; }
        set
        {
            _rankDataList = value;
            // The tip stays visible whenever there is no list or the list holds no entries.
            tip.gameObject.SetActive(value == null || value.RankList.Count < 1);
        }
    }

    public System.Action<int, int> PageCall
    {
        get;
        private set;
    }

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        // Subscribes to the command that delivers page data to HandlerCmd.
        this.RegistCmd("RankPageRefresh", false, CmdPriority.MIDDLE);
    }

    /// <summary>
    /// 0 打开排行页签rankingSid
    /// </summary>
    /// <param name="rankingSid"></param>
    public void Init(ushort rankingSid,Action<int,int> action)
    {
        // Reset here so a window opened again starts fully visible.
        canvas.alpha = 1;
        Ranking = Ranking.GetConfig(rankingSid);
        tip.text = Ranking.Tip;
        titleText.text = Ranking.Name;
        rankTitle.text = Ranking.RankTitle;
        rankTitle.gameObject.SetActive(Ranking.ShowRank);
        headTitle.text = Ranking.HeadTitle;
        headTitle.gameObject.SetActive(Ranking.ShowHead);
        nameTitle.text = Ranking.NameTitle;
        nameTitle.gameObject.SetActive(Ranking.ShowName);
        valueTitle.text = Ranking.ValueTitle;
        valueTitle.gameObject.SetActive(Ranking.ShowValue);
        if(Ranking.Paging)
        {
            // Listeners are cleared first so opening the window again does not register
            // CheckRefresh twice.
            scroll.onValueChanged.RemoveAllListeners();
            scroll.onValueChanged.AddListener(CheckRefresh);
            PageCall = action;
            // Check is handed to UpdateTime with 1.5 as its interval, so fetching is driven by
            // polling the latch that CheckRefresh sets rather than by every scroll event.
            UpdateTime(1.5f, Check, true);
        }
        if(!Ranking.ShowOwn)
        {
            //缩减显示滚动条容器的尺寸
            ownRank.gameObject.SetActive(false);
            (scroll.transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 806);
        }
        if(action != null)
        action(1, 0);
    }

    private void CheckRefresh(Vector2 v)
    {
        // Only a vertical value below -0.005 counts, so small movements near the end do not latch
        // a fetch; the latch is cleared again in GetPage or HandlerCmd.
        if(v.y < -0.005f)
        {
            if (!CanRefresh) CanRefresh = true;
        }
    }
    private void Check(float f)
    {
        Debug.Log("check a time");
        if (CanRefresh)
        {
            if (!Refreshing)
            {
                GetPage();
            }
        }
    }
    private void GetPage()
    {
        Refreshing = true;
        // With no list yet or no further page, both flags are cleared and translation ##8516 is
        // shown as a tip, with 24 passed as its second argument.
        if (RankDataList == null || !RankDataList.HaveNext)
        {
            Refreshing = false;
            CanRefresh = false;

            if (RankDataList != null)
            {
                foreach(var v in RankDataList.RankList)
                {
                    Debug.Log(v);
                }
            }
            TipsCoontrol.Show(Language.Trans("##8516"), 24);
            return;
        }
        Debug.Log("获取新页！");
        if (PageCall != null)
            PageCall(RankDataList.Page + 1, RankDataList.Sync);
    }

    /// <summary>
    /// 更新数据显示
    /// </summary>
    /// <param name="list"></param>
    private void UpdateDisplay(RankDataList list,bool refresh)
    {
        canvas.alpha = 1;
        if (list == null)
        {
            UIUtils.ClearAll(scroll.content, 0);
            return;
        }

        int count = 0;

        // A refresh wipes every row and rebuilds from index 0; otherwise only entries past the
        // rows already built are created, e.g. 20 rows and 40 entries creates entries 20 to 39.
        if (refresh)
        {
            UIUtils.ClearAll(scroll.content, 0);
            items.Clear();
        }
        else
        {
            count = items.Count;
        }
        //加载数据
        for(int i = count; i < RankDataList.RankList.Count; i++)
        {
            items.Add(RankPopItem.Create(scroll.content, _rankDataList.RankList[i], Ranking));
        }
        //显示自己的排名
        if (Ranking.ShowOwn)
        {
            ownRank.UpdateDisplay(list.OwnRank,Ranking);
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // args[1] must be a ushort ranking sid; args[2], when present, is the page callback.
        Init((ushort)args[1], args.Length > 2 ? args[2] as Action<int,int> : null);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "RankPageRefresh")
        {
            // Replies for a different ranking sid are ignored; args[1] is the list and args[2]
            // says whether to rebuild from scratch.
            if ((ushort)args[0] == Ranking.Sid)
            {
                RankDataList = args[1] as RankDataList;
                UpdateDisplay(RankDataList, (bool)args[2]);
                Refreshing = false;
                CanRefresh = false;
                return;
            }
        }
    }
}

/*
 * Runs the market window. A button group picks a tab, and each selection rebuilds the list from
 * Player.Instance.Market.GetGoods for that tab. Tab 0 is the discount view: GoodsDiscountItem
 * children in a plain scroll view, with a bottom panel for refresh cost and countdown. Other tabs
 * feed pairs of goods to a LoopListController. Registered commands redraw on market init, tick the
 * countdown on server time and update the bottom panel on VIP changes, and a finished refresh
 * request redraws tab 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MarketPanel : NetWorkCmdComponent
{
    [SerializeField]
    protected Buttongroup m_buttonGroup = null;
    [SerializeField]
    protected ScrollRect m_scrollView = null;
    [SerializeField]
    protected LoopListController m_loopScroll = null;
    [SerializeField]
    protected GameObject m_discountBottomPanle = null;
    [SerializeField]
    protected Text m_remainTimeTxt = null;
    [SerializeField]
    protected Button m_freeBtn = null;
    [SerializeField]
    protected UIButton m_coinBtn = null;
    [SerializeField]
    protected RelativeTrans m_coinIcon = null;

    /// <summary>
    /// Set at the end of Start. Before that, a requested tab is only stored in currentIndex, and
    /// Start applies it.
    /// </summary>
    bool isInit = false;

    int currentIndex = 0;

    public void SetCurrentIndex(int index)
    {
        if (isInit)
        {
            m_buttonGroup.SetSelectBtn(index);
        }
        else
        {
            currentIndex = index;
        }
    }

    protected void Start()
    {
        this.RegistCmd("Market_Init", false, CmdPriority.LOW);
        this.RegistCmd("ServerTime", false, CmdPriority.LOW);
        this.RegistCmd("VIP_ACTIVING", false, CmdPriority.LOW);
        this.RegistCmd("VIP_DISABLE", false, CmdPriority.LOW);

        m_buttonGroup.listener += ButtonGroupHandler;
        m_buttonGroup.SetSelectBtn(currentIndex);
        isInit = true;    
    }

    private void UpdateDiscountBottomPanel()
    {
        m_discountBottomPanle.SetActive(true);
        int refreshCoin = Player.Instance.Market.GetRefreshCoin();
        // A cost below 1 means the refresh is free, so the free button replaces the priced coin
        // button.
        if (refreshCoin < 1)
        {
            m_freeBtn.gameObject.SetActive(true);
            m_coinBtn.gameObject.SetActive(false);
        }
        else
        {
            m_freeBtn.gameObject.SetActive(false);
            m_coinBtn.gameObject.SetActive(true);
            m_coinBtn.Text = refreshCoin.ToString();
            m_coinIcon.UpdateRelative();
        }
        // The countdown is written only when a refresh time is known, that is above zero.
        if (Player.Instance.Market.RefreshUTC > 0)
        {
            m_remainTimeTxt.text = Number2StringUtils.Number2Time(Player.Instance.Market.RefreshUTC - ServerDateSync.Instance.ServerUTC);
        }
    }

    private void ButtonGroupHandler(RadioButton button)
    {
        currentIndex = button.Index;
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        int count = m_scrollView.content.transform.childCount;
        // Children are detached before Destroy because Destroy takes effect at the end of the
        // frame, and they would otherwise still sit in the content and count for layout.
        for (int i = count - 1; i >= 0; i--)
        {
            var child = m_scrollView.content.transform.GetChild(i);
            child.SetParent(null);
            GameObject.Destroy(child.gameObject);
        }

        var list = Player.Instance.Market.GetGoods(currentIndex);

        if (currentIndex == 0)
        {
            m_scrollView.gameObject.SetActive(true);
            m_loopScroll.gameObject.SetActive(false);
            UpdateDiscountBottomPanel();

            UIUtils.ClearAll(m_scrollView.content, 0);
            for (int i = 0; i < list.Count; i++)
            {
                var item = GoodsDiscountItem.Create(list[i]);
                item.transform.SetParent(m_scrollView.content, false);
            }

        }
        else
        {
            m_discountBottomPanle.SetActive(false);
            m_scrollView.gameObject.SetActive(false);
            m_loopScroll.gameObject.SetActive(true);

            List<GoodsLoopData> goodsLoopDatas = new List<GoodsLoopData>();
            int listCount = list.Count;
            // Goods are paired two per row. With 5 goods the rows are (0,1), (2,3) and (4,null),
            // since for i = 4 the test 4 < 4 fails.
            for (int i = 0; i < listCount; i += 2)
            {
                goodsLoopDatas.Add(new GoodsLoopData(list[i], i < listCount - 1 ? list[i + 1] : null));
            }
            m_loopScroll.SetDatas<GoodsLoopData>(goodsLoopDatas, -1);
        }
    }

    public void RefreshButtonClick()
    {
        int maxRefreshTimes = (int)Player.Instance.Property.GetValue(StatusPropertyType.BlackMarketRefreshTime);
        int hasRefreshTimes = Player.Instance.Market.RefreshTimes;
        // The cap comes from the player's BlackMarketRefreshTime property; once it is reached a
        // tip is shown and no request is sent.
        if (hasRefreshTimes >= maxRefreshTimes)
        {
            TipsCoontrol.Show(Language.Trans("##1643"), TipType.TWO);
            return;
        }
        if (PrompTools.CheckCoin(Player.Instance.Market.GetRefreshCoin()))
        {
            // The refreshed goods are drawn in HandlerNetWorkCmd when this request completes.
            new RqtRefreshDiscountMarket().Exec();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if (requester is RqtRefreshDiscountMarket)
        {
            // Only the discount tab shows refreshable goods, so other tabs are left as they are.
            if (currentIndex == 0)
            {
                UpdateDisplay();
            }
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "ServerTime")
        {
            // Seconds until the next refresh. The countdown text is updated on each tick,
            // whichever tab is open.
            int diff = Player.Instance.Market.RefreshUTC - ServerDateSync.Instance.ServerUTC;
            m_remainTimeTxt.text = Number2StringUtils.Number2Time((diff));
            if (diff < 0 && currentIndex == 0)
            {
                Player.Instance.Market.GetGoods(currentIndex);
            }
        }
        else if (cmd == "Market_Init")
        {
            UpdateDisplay();
        }
        else if(cmd == "VIP_ACTIVING" || cmd == "VIP_DISABLE")
        {
            UpdateDiscountBottomPanel();
        }
    }

    public static GameObject ShowGameObject(Transform parent, int index)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Market/MarketPanel.prefab", null, false);
        go.transform.SetParent(parent, false);
        // Written straight to the field so that Start, which runs later, selects this tab.
        go.GetComponent<MarketPanel>().currentIndex = index;
        return go;
    }
}

/*
 * Shows the sub-gold balance, the limited goods list and a countdown to the list's expiry, all
 * driven by the commands registered in Awake. Goods_SubGold rebuilds the list and reads the new
 * expiry. Each ServerTime command refreshes the countdown and, once it reaches zero, requests the
 * goods again. A finished purchase rebuilds the list, and the final close tells the main scene to
 * refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core;
public class SubGoldMarketWindow : UIWindow
{
	[SerializeField]
    protected UIButton m_gotoBtn = null;
	[SerializeField]
    protected ScrollRect scrollRect = null;
    [SerializeField]
    protected Text m_subGold = null;


    [SerializeField]
    protected Text m_countDown = null;
    /// <summary>
    /// Expiry as an absolute server time, always compared against ServerUTC.
    /// </summary>
    int time;
	protected override void Awake()
	{
        base.Awake();
        backButton.onClick.AddListener(Close);
        m_gotoBtn.onClick.AddListener(OnClickGoToBtn);
        ExtensionICmdReceiver.RegistCmd(this, "ServerTime");
        ExtensionICmdReceiver.RegistCmd(this, "Goods_SubGold");
        ExtensionICmdReceiver.RegistCmd(this, "Player_SourceChanged");
    }
    protected override void Start()
    {
        // A zero balance is written directly, and other balances get thousands separators.
        if (Player.Instance.SubGold == 0)
            m_subGold.text = "0";
        else
            m_subGold.text = Player.Instance.SubGold.ToString("N0");
    }
    void InitSubGoldMarket()
    {
        // Old rows are removed first so that repeated refreshes do not stack rows.
        for (int i = scrollRect.content.childCount - 1; i >= 0; i--)
            Destroy(scrollRect.content.GetChild(i).gameObject);
        List<SubGoldGoods> goodsInfo = SubGoldManager.Instance.GetSubGoldGoodsInfo();
        foreach (var item in goodsInfo)
        {
            SubGoldGoodsItem.Create(scrollRect.content, item);
        }
        time = SubGoldManager.Instance.CountDownTime;
        m_countDown.text = Number2StringUtils.Number2Time_Ex(time - ServerDateSync.Instance.ServerUTC);
        UpdateCountDown();
    }
   
    void UpdateCountDown()
    {
        // At or past expiry, a new goods request is sent instead of showing a negative time. This
        // repeats on every ServerTime command until a new expiry is read.
        if (time - ServerDateSync.Instance.ServerUTC <= 0)
        {
            new RqtSubGoldGoods().Exec();
        }
        else
        {
            m_countDown.text = Number2StringUtils.Number2Time_Ex(time - ServerDateSync.Instance.ServerUTC);
        }
    }

    protected void OnClickGoToBtn()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MarketWindow);
        UIManager.Instance.CloseWindow(WINDOW_DEF.SubGoldMarketWindow);
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Goods_SubGold")
        {
            InitSubGoldMarket();
        }
        else if(cmd == "ServerTime")
        {
            UpdateCountDown();
        }
        else if (cmd == "Player_SourceChanged")
        {
            // Unlike Start, this writes the balance without N0 formatting.
            m_subGold.text = Player.Instance.SubGold.ToString();
        }
    }
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        if (requester is RqtBuySubGoldGoods)
        {
            for (int i = scrollRect.content.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(scrollRect.content.transform.GetChild(i).gameObject);
            }
            InitSubGoldMarket();
        }
    }
    public override void RealyClose()
    {
        base.RealyClose();
        //通知刷新
        CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", this);
    }
}

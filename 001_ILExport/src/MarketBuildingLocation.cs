/*
 * Market building spot that shows a free-refresh bubble while the player's market refresh coin
 * count is 0 and removes it otherwise. The bubble is checked again on Start, on OnEnable and
 * whenever Market_Init arrives. That command is registered only while the component is enabled. A
 * click that passes OpenVerify opens the market window directly, with no focus step.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class MarketBuildingLocation : FunctionBuildingLocation
{
    [SerializeField]
    protected string marketFreeRefreshPointBubbleTemplateURL = "UPrefabs/MainScene/Buildings/MarketFreeRefreshPointBubbleTemplateURL.prefab";
    protected MarketFreeRefreshPointBubble uiMarketFreeRefreshPointBubble;
    protected override void Start()
    {
        base.Start();
        UpdateFreeRefreshPointBubbleState();
    }
    protected void UpdateFreeRefreshPointBubbleState()
    {
        if (Player.Instance.Market.GetRefreshCoin() == 0)
        {
            // Only one bubble exists at a time. It is loaded synchronously from the URL, created
            // once, and kept until the count becomes nonzero.
            if (uiMarketFreeRefreshPointBubble == null)
            {
                GameObject go = ResourceManager.Instance.LoadSync<GameObject>(marketFreeRefreshPointBubbleTemplateURL);
                MarketFreeRefreshPointBubble prefab = go.GetComponent<MarketFreeRefreshPointBubble>();
                uiMarketFreeRefreshPointBubble = GameObject.Instantiate(prefab, transform, false);
                uiMarketFreeRefreshPointBubble.GetComponent<RectTransform>().anchoredPosition = _bubbleAnchoredPosition;
            }
        }
        else
        {
            if (uiMarketFreeRefreshPointBubble != null)
            {
                GameObject.Destroy(uiMarketFreeRefreshPointBubble.gameObject);
                uiMarketFreeRefreshPointBubble = null;
            }
        }
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Market_Init")
        {
            UpdateFreeRefreshPointBubbleState();
        }
    }
    protected void OnEnable()
    {
        // Registering here and unregistering in OnDisable keeps a disabled location from reacting
        // to Market_Init.
        this.RegistCmd("Market_Init");
        UpdateFreeRefreshPointBubbleState();
    }

    protected void OnDisable()
    {
        this.UnRegistCmd("Market_Init");
    }

    public override void OpenWindow()
    {
        // OpenWindow always opens page 0, while the two page methods pass their page in place of
        // that 0.
        UIManager.Instance.ShowWindow(WINDOW_DEF.MarketWindow, 0, 0, MarketWindow.OpenSource.Building);
    }
    public void OpenMarketWindow(int page)
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MarketWindow, 0, page, MarketWindow.OpenSource.Building);
    }
    public void OpenBagWindow(int page)
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MarketWindow, 0, page, MarketWindow.OpenSource.Building);
    }
    public override void OnClick()
    {
        Debug.LogFormat("建筑被点击：{0}", _type.ToString());

        var hintComponent = GetComponent<HintEmlent>();
        hintComponent?.CloseHint();

        if (OpenVerify())
        {
            OpenWindow();
        }
    }
}

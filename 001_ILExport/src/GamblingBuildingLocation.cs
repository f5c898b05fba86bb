/*
 * Keeps a clickable free-draw bubble over the gambling building and opens the matching gambling
 * window. InitFreeIcon creates or removes the bubble on Start, on each enable, and on
 * Get_GamblingInfo or StartTurn commands received while enabled. Clicking the bubble, or clicking
 * the building once OpenVerify passes, opens the roulette window or the poker window according to
 * the current gambling type.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class GamblingBuildingLocation : FunctionBuildingLocation
{
    /// <summary>
    /// Prefab is loaded synchronously the first time a bubble is needed.
    /// </summary>
    [SerializeField] protected string FreeIconURL = "UPrefabs/MainScene/Buildings/MarketFreeRefreshPointBubbleTemplateURL.prefab";
    protected MarketFreeRefreshPointBubble marketFreeRefreshPointBubble;

    protected override void Start()
    {
        base.Start();
        InitFreeIcon();
    }

    protected void OnEnable()
    {
        this.RegistCmd(CMDDef.Get_GamblingInfo);
        this.RegistCmd(CMDDef.StartTurn);
        InitFreeIcon();
    }

    protected void OnDisable()
    {
        this.UnRegistCmd(CMDDef.Get_GamblingInfo);
        this.UnRegistCmd(CMDDef.StartTurn);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd.Equals(CMDDef.Get_GamblingInfo) || cmd.Equals(CMDDef.StartTurn))
        {
            InitFreeIcon();
        }
    }

    private void InitFreeIcon()
    {
        // The bubble exists only while IsFreeLuckDrawCoin returns false. The null checks make
        // repeated calls idempotent: no second bubble is built, and nothing is destroyed twice.
        if (!GamblingManager.Instance.IsFreeLuckDrawCoin())
        {
            if (marketFreeRefreshPointBubble == null)
            {
                marketFreeRefreshPointBubble = Instantiate(ResourceManager.Instance.LoadSync<GameObject>(FreeIconURL).GetComponent<MarketFreeRefreshPointBubble>(), transform, false);
                marketFreeRefreshPointBubble.name = "FreeIcon";
                marketFreeRefreshPointBubble.transform.Find("IconContainer").Find("Icon").GetComponent<Image>().sprite = ResourceManager.Instance.GetAsset<Sprite>("Bubble_JakePointFree");
                marketFreeRefreshPointBubble.transform.Find("IconContainer").Find("Icon").GetComponent<Image>().SetNativeSize();
                // The container has to be a raycast target, or the Clickable added on the next
                // line would never receive clicks.
                marketFreeRefreshPointBubble.transform.Find("IconContainer").gameObject.GetComponent<Image>().raycastTarget = true;
                marketFreeRefreshPointBubble.transform.Find("IconContainer").gameObject.AddComponent<Clickable>().OnClick.AddListener(() => OpenGambling());
                // Sits 150 units above the building's anchor.
                marketFreeRefreshPointBubble.GetComponent<RectTransform>().anchoredPosition = new Vector2Int(0, 150);
            }
        }
        else
        {
            if (marketFreeRefreshPointBubble != null)
            {
                Destroy(marketFreeRefreshPointBubble.gameObject);
                // Clearing the field lets a later call build a fresh bubble.
                marketFreeRefreshPointBubble = null;
            }
        }
    }

    private void OpenGambling()
    {
        if (GamblingManager.Instance.GetGamblingType() == GamblingType.IN_ROULETTE)
            UIManager.Instance.ShowWindow(WINDOW_DEF.GamblingWindow);
        else
            UIManager.Instance.ShowWindow(WINDOW_DEF.MysteryPokerWindow);
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
        OpenGambling();
    }

    public override void OnClick()
    {
        // The hint is closed before the verify check, so it goes away even when opening is
        // refused.
        GetComponent<HintEmlent>()?.CloseHint();
        if (OpenVerify(true))
        {
            OpenWindow();
        }
    }
}

/*
 * Builds and drives a fifteen-card draw board split into five groups of three, each group with its
 * own price table. Start fills the lookup tables, and then InitPokerGroup creates the cards from
 * the prize list. In preview the cards are locked; otherwise they are clickable and HandlerPoker
 * adjusts each group's prices. A card click checks coins and sends a guess request, and the
 * UpdatePoker command that comes back re-prices that card's group and may end the free first-group
 * draw. The middle button either starts a game with a collapse-and-restore animation of the outer
 * columns, or, after confirmation, returns to the roulette window and ends the game.
 */
using System.Collections.Generic;
using Core;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 神秘扑克界面
/// </summary>
public class MysteryPokerWindow : UIWindow
{
    /// <summary>
    /// Wired to OnClickMiddleBtn in Awake; its child named OrangeText gets a localized label both
    /// when a preview game starts and when the board is built outside preview.
    /// </summary>
    [Header("返回赌场/开始抽奖")] [SerializeField]
    protected Button m_backGamblingBtn = null;

    [SerializeField] protected Button m_previewBtn = null;
    [SerializeField] protected Button m_shareBtn = null;

    /// <summary>
    /// The five group containers, each holding three cards; CloseGroup and OpenGroup toggle the
    /// GridLayoutGroup on each during the animation.
    /// </summary>
    [SerializeField] protected Component m_pokerGroupI = null;
    [SerializeField] protected Component m_pokerGroupII = null;
    [SerializeField] protected Component m_pokerGroupIII = null;
    [SerializeField] protected Component m_pokerGroupIV = null;
    [SerializeField] protected Component m_pokerGroupV = null;

    [SerializeField] protected Text m_gamblingCoin = null;

    /// <summary>
    /// Nonzero means a first-group draw is still free; HandlerFreeCoin sets it to zero once a card
    /// with ID 0, 1 or 2 is reported.
    /// </summary>
    private int freeCoin = 1;

    private List<Component> components;
    private GamblingManager gbManager;
    private GamblingInfo gamblingInfo;
    /// <summary>
    /// Indexed by card ID 0 to 14, so it must hold at least fifteen entries when InitPokerGroup
    /// runs.
    /// </summary>
    private List<GamblingPrizeData> prizeList = new List<GamblingPrizeData>(15);
    private List<MysteryPokerItem> pokerList = new List<MysteryPokerItem>(15);
    private List<MysteryPokerItem> specialPokerList = new List<MysteryPokerItem>(3);
    /// <summary>
    /// Maps group index 0 to 4 to that group's price array; HandlerPoker reads it.
    /// </summary>
    private Dictionary<byte, ushort[]> pairs;
    /// <summary>
    /// Each price array is indexed by how many cards in its group are still undrawn: slot 0 when
    /// three remain, slot 1 when two, slot 2 when one, so the price rises as the group empties.
    /// </summary>
    private ushort[] m_pokerGroupIPrice = {0, 80, 400};
    private ushort[] m_pokerGroupIIPrice = {50, 400, 1180};
    private ushort[] m_pokerGroupIIIPrice = {120, 880, 2480};
    private ushort[] m_pokerGroupIVPrice = {240, 1480, 4380};
    private ushort[] m_pokerGroupVPrice = {480, 2480, 6980};

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        m_previewBtn.onClick.AddListener(OnClickPreviewBtn);
        m_backGamblingBtn.onClick.AddListener(OnClickMiddleBtn);
        m_shareBtn.onClick.AddListener(OnClickShareBtn);

        // These are the two command names HandlerCmd acts on.
        this.RegistCmd("UpdatePoker");
        this.RegistCmd("Player_SourceChanged");
    }

    protected override void Start()
    {
        base.Start();
        // pairs and components must exist before InitPokerGroup runs, because HandlerPoker reads
        // pairs during the build and the layout toggles read components.
        this.pairs = new Dictionary<byte, ushort[]>
        {
            {0, m_pokerGroupIPrice},
            {1, m_pokerGroupIIPrice},
            {2, m_pokerGroupIIIPrice},
            {3, m_pokerGroupIVPrice},
            {4, m_pokerGroupVPrice}
        };
        this.components = new List<Component>(5)
        {
            m_pokerGroupI,
            m_pokerGroupII,
            m_pokerGroupIII,
            m_pokerGroupIV,
            m_pokerGroupV
        };

        this.gbManager = GamblingManager.Instance;
        InitPokerGroup();
    }

    /// <summary>
    /// 返回赌场
    /// </summary>
    private void OnClickMiddleBtn()
    {
        // In preview state the button starts a game: the start request is sent, the cards play the
        // collapse animation and the label is switched.
        if (gbManager.GetGamblingType() == GamblingType.IN_PREVIEW)
        {
            new RqtStartGuessBoxGame().Exec();
            SimulatedAnimation();
            m_backGamblingBtn.transform.Find("OrangeText").GetComponent<Text>().text = Language.Trans("##10677");
        }
        else
        {
            // Outside preview, leaving needs confirmation; on OK the state returns to roulette,
            // the gambling window opens, this window closes, local draw data is cleared and the
            // end request is sent.
            var promptInfo = new PromtInfo
            {
                text = Language.Trans("##10684"),
                callback = result =>
                {
                    if (result == PromptResult.OK)
                    {
                        GamblingManager.Instance.ChangeGamblingState(GamblingType.IN_ROULETTE);
                        UIManager.Instance.ShowWindow(WINDOW_DEF.GamblingWindow);
                        Close();
                        gbManager.ClearGamblingDrawData();
                        new RqtEndGuessBoxGame().Exec();
                    }
                }
            };
            PromptPop.Show(promptInfo);
        }
    }

    /// <summary>
    /// 预览其他奖励
    /// </summary>
    private void OnClickPreviewBtn()
    {
        // Sends the preview request and sets the preview state before opening the preview window.
        new RqtMysteryPokerPreview().Exec();
        gbManager.ChangeGamblingState(GamblingType.IN_PREVIEW);
        UIManager.Instance.ShowWindow(WINDOW_DEF.MysteryPokerPreviewWindow);
    }

    /// <summary>
    /// 分享
    /// </summary>
    private void OnClickShareBtn()
    {
        TipsCoontrol.Show("分享功能暂未实现");
    }

    /// <summary>
    /// 兑换
    /// </summary>
    public void OnClickBet()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.QuickBuyBetWindow);
    }

    private void InitPokerGroup()
    {
        gamblingInfo = GamblingManager.Instance.GetGamblingInfo();
        // Uses the roulette info's prize list and falls back to the gambling info's list only when
        // the first is empty.
        prizeList = GamblingManager.Instance.GetGamblingRouletteInfo().MysteryPokerData;
        if (prizeList.Count == 0)
            prizeList = gamblingInfo.MysteryPokerData;

        // Set once per build; UpdateSource refreshes it when the player's resources change.
        m_gamblingCoin.text = gamblingInfo.GamblingCion.ToString();
        pokerList.Clear();
        specialPokerList.Clear();
        // Preview mode: every card gets its group's slot 0 price and has touch closed, so the
        // board can only be viewed.
        if (gbManager.GetGamblingType() == GamblingType.IN_PREVIEW)
        {
            m_previewBtn.gameObject.SetActive(false);
            for (byte i = 0; i <= 2; i++)
            {
                var poker = MysteryPokerItem.Create(m_pokerGroupI, 0, i, 0, m_pokerGroupIPrice[0], prizeList[i]);
                poker.CloseTouch();
                pokerList.Add(poker);
                // The lambda reads freeCoin when clicked, not when created, so after
                // HandlerFreeCoin runs, later first-group clicks are sent as not free.
                poker.GetComponent<Clickable>().OnClick.AddListener(() => OnClickItem(poker.GetPokerID(), poker, freeCoin > 0));
                specialPokerList.Add(poker);
            }

            for (byte i = 3; i <= 5; i++)
            {
                var poker = MysteryPokerItem.Create(m_pokerGroupII, 1, i, 1, m_pokerGroupIIPrice[0],
                    prizeList[i]);
                poker.CloseTouch();
                pokerList.Add(poker);
                // Groups II to V are never free, so isFree is always false for them.
                poker.GetComponent<Clickable>().OnClick.AddListener(() => OnClickItem(poker.GetPokerID(), poker, false));
            }

            for (byte i = 6; i <= 8; i++)
            {
                var poker = MysteryPokerItem.Create(m_pokerGroupIII, 2, i, 2, m_pokerGroupIIIPrice[0],
                    prizeList[i]);
                poker.CloseTouch();
                pokerList.Add(poker);
                poker.GetComponent<Clickable>().OnClick.AddListener(() => OnClickItem(poker.GetPokerID(), poker, false));
            }

            for (byte i = 9; i <= 11; i++)
            {
                var poker = MysteryPokerItem.Create(m_pokerGroupIV, 3, i, 3, m_pokerGroupIVPrice[0],
                    prizeList[i]);
                poker.CloseTouch();
                pokerList.Add(poker);
                poker.GetComponent<Clickable>().OnClick.AddListener(() => OnClickItem(poker.GetPokerID(), poker, false));
            }

            for (byte i = 12; i < 15; i++)
            {
                var poker = MysteryPokerItem.Create(m_pokerGroupV, 4, i, 4, m_pokerGroupVPrice[0],
                    prizeList[i]);
                poker.CloseTouch();
                pokerList.Add(poker);
                poker.GetComponent<Clickable>().OnClick.AddListener(() => OnClickItem(poker.GetPokerID(), poker, false));
            }
        }
        else
        {
            // Play mode: each card first gets the price slot matching its position in the group,
            // and then HandlerPoker re-prices the group by how many cards remain undrawn.
            m_backGamblingBtn.transform.Find("OrangeText").GetComponent<Text>().text = Language.Trans("##10677");
            m_previewBtn.gameObject.SetActive(true);
            for (byte i = 0; i <= 2; i++)
            {
                var poker = MysteryPokerItem.Create(m_pokerGroupI, 0, i, 0, m_pokerGroupIPrice[i],
                    prizeList[i]);
                poker.HandlerNotDataItem();
                pokerList.Add(poker);
                specialPokerList.Add(poker);
                poker.GetComponent<Clickable>().OnClick.AddListener(() => OnClickItem(poker.GetPokerID(), poker, freeCoin > 0));
            }

            // A first-group card that already reports a drawn status ends the free draw before any
            // click.
            foreach (var drawn in specialPokerList)
            {
                if (drawn.GetPokerStatus()) HandlerFreeCoin(drawn);
            }

            // HandlerPoker only uses the passed card's group index, so the last-added card stands
            // for the whole group just created.
            HandlerPoker(pokerList[pokerList.Count - 1]);

            for (byte i = 3; i <= 5; i++)
            {
                // i - 3 maps IDs 3, 4 and 5 to price slots 0, 1 and 2; the later groups use
                // offsets 6, 9 and 12 the same way.
                var poker = MysteryPokerItem.Create(m_pokerGroupII, 1, i, 1, m_pokerGroupIIPrice[i - 3],
                    prizeList[i]);
                poker.HandlerNotDataItem();
                pokerList.Add(poker);
                poker.GetComponent<Clickable>().OnClick.AddListener(() => OnClickItem(poker.GetPokerID(), poker, false));
            }

            HandlerPoker(pokerList[pokerList.Count - 1]);

            for (byte i = 6; i <= 8; i++)
            {
                var poker = MysteryPokerItem.Create(m_pokerGroupIII, 2, i, 2, m_pokerGroupIIIPrice[i - 6],
                    prizeList[i]);
                poker.HandlerNotDataItem();
                pokerList.Add(poker);
                poker.GetComponent<Clickable>().OnClick.AddListener(() => OnClickItem(poker.GetPokerID(), poker, false));
            }

            HandlerPoker(pokerList[pokerList.Count - 1]);

            for (byte i = 9; i <= 11; i++)
            {
                var poker = MysteryPokerItem.Create(m_pokerGroupIV, 3, i, 3, m_pokerGroupIVPrice[i - 9],
                    prizeList[i]);
                poker.HandlerNotDataItem();
                pokerList.Add(poker);
                poker.GetComponent<Clickable>().OnClick.AddListener(() => OnClickItem(poker.GetPokerID(), poker, false));
            }

            HandlerPoker(pokerList[pokerList.Count - 1]);

            for (byte i = 12; i < 15; i++)
            {
                var poker = MysteryPokerItem.Create(m_pokerGroupV, 4, i, 4, m_pokerGroupVPrice[i - 12],
                    prizeList[i]);
                poker.HandlerNotDataItem();

                pokerList.Add(poker);
                poker.GetComponent<Clickable>().OnClick.AddListener(() => OnClickItem(poker.GetPokerID(), poker, false));
            }

            HandlerPoker(pokerList[pokerList.Count - 1]);
        }
    }

    /// <summary>
    /// Re-enables every group's grid layout and shows the preview button; it runs once for each
    /// right-column tween that completes.
    /// </summary>
    private void OpenGroup()
    {
        foreach (var component in components)
        {
            component.GetComponent<GridLayoutGroup>().enabled = true;
        }

        m_previewBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// Disables the grid layouts so the DOAnchorPos moves are not overridden by layout while cards
    /// are animated.
    /// </summary>
    private void CloseGroup()
    {
        foreach (var component in components)
        {
            component.GetComponent<GridLayoutGroup>().enabled = false;
        }
    }

    /// <summary>
    /// Called by name through Invoke one second after SimulatedAnimation, so renaming it breaks
    /// that call. Left-column cards (IDs 0, 3, 6, 9, 12) slide back to x 75.5 and right-column
    /// cards (2, 5, 8, 11, 14) to 437.5; each card is reset with HandlerLuckStateItem and the
    /// broken flag is cleared.
    /// </summary>
    private void RestoreAnimation()
    {
        foreach (var poker in pokerList)
        {
            if (poker.GetPokerID() == 0 || poker.GetPokerID() == 3 || poker.GetPokerID() == 6 ||
                poker.GetPokerID() == 9
                || poker.GetPokerID() == 12)
            {
                var go = poker.transform.gameObject;
                // Killing tweens on both the transform and its CanvasGroup stops any running
                // animation before the new move starts.
                go.transform.DOKill();
                go.transform.GetComponent<CanvasGroup>().DOKill();
                (go.transform as RectTransform).DOAnchorPos(new Vector2(75.5f, -91.5f), 0.5f);
            }

            if (poker.GetPokerID() == 2 || poker.GetPokerID() == 5 || poker.GetPokerID() == 8 ||
                poker.GetPokerID() == 11
                || poker.GetPokerID() == 14)
            {
                var go = poker.transform.gameObject;
                go.transform.DOKill();
                go.transform.GetComponent<CanvasGroup>().DOKill();
                (go.transform as RectTransform).DOAnchorPos(new Vector2(437.5f, -91.5f), 0.5f).OnComplete(OpenGroup);
            }

            poker.HandlerLuckStateItem();
            gbManager.SetIsBroken(false);
        }
    }

    /// <summary>
    /// 卡牌动画,隐藏神秘扑克被抽过的属性
    /// </summary>
    private void SimulatedAnimation()
    {
        // Both outer columns move to x 256.5 over half a second while every card's props are
        // hidden; middle-column cards are not moved.
        CloseGroup();
        foreach (var poker in pokerList)
        {
            poker.HideProp();
            if (poker.GetPokerID() == 0 || poker.GetPokerID() == 3 || poker.GetPokerID() == 6 ||
                poker.GetPokerID() == 9
                || poker.GetPokerID() == 12 || poker.GetPokerID() == 2 || poker.GetPokerID() == 5 ||
                poker.GetPokerID() == 8 || poker.GetPokerID() == 11
                || poker.GetPokerID() == 14)
            {
                var go = poker.transform.gameObject;
                go.transform.DOKill();
                go.transform.GetComponent<CanvasGroup>().DOKill();
                (go.transform as RectTransform).DOAnchorPos(new Vector2(256.5f, -91.5f), 0.5f);
            }
        }

        // The one-second delay lets the 0.5-second collapse finish before the cards spread back
        // out.
        Invoke("RestoreAnimation", 1);
    }

    /// <summary>
    /// Sends the guess request only when the coin check for the card's current price passes; touch
    /// is then closed so the card stops taking clicks.
    /// </summary>
    private void OnClickItem(byte id, MysteryPokerItem item, bool isFree)
    {
        if (PrompTools.CheckCoin(item.GetPrice()))
        {
            new RqtGuessBox(id, item, isFree).Exec();
            item.CloseTouch();
        }
    }


    /// <summary>
    /// Collects the undrawn cards in the same group as poker and prices them by how many remain.
    /// With three left, group 0 calls HandlerInit and the other groups use slot 0; with one left,
    /// slot 2; with two left, slot list.Count - 1, which is slot 1. Example: group 2 after one draw
    /// has two cards left, so each costs 880; after two draws the last one costs 2480.
    /// </summary>
    private void HandlerPoker(MysteryPokerItem poker)
    {
        var list = new List<MysteryPokerItem>();
        foreach (var item in pokerList)
        {
            if (item.GetIndex() == poker.GetIndex())
            {
                if (!item.GetPokerStatus())
                {
                    list.Add(item);
                }
            }
        }

        foreach (var item in list)
        {
            if (item.GetIndex() == 0 && list.Count == 3)
            {
                item.HandlerInit();
            }
            else
            {
                if (list.Count == 1) item.SetPrice(pairs[item.GetIndex()][2]);
                else if (list.Count == 3) item.SetPrice(pairs[item.GetIndex()][0]);
                else item.SetPrice(pairs[item.GetIndex()][list.Count - 1]);
            }
        }
    }

    /// <summary>
    /// 命令处理
    /// </summary>
    /// <param name="cmd">命令</param>
    /// <param name="args">参数</param>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd.Equals("UpdatePoker"))
        {
            var item = args[0] as MysteryPokerItem;
            HandlerPoker(item);
            HandlerFreeCoin(item);
        }
        else if (cmd.Equals("Player_SourceChanged"))
        {
            UpdateSource();
        }
    }

    private void UpdateSource()
    {
        // Reads the gamblingInfo cached by InitPokerGroup and shows that object's current coin
        // value.
        m_gamblingCoin.text = gamblingInfo.GamblingCion.ToString();
    }


    private void HandlerFreeCoin(MysteryPokerItem item)
    {
        if (item.GetPokerID() == 0 || item.GetPokerID() == 1 || item.GetPokerID() == 2)
        {
            freeCoin = 0;
        }
    }
}

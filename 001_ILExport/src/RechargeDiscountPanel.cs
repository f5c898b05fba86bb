/*
 * Fills a recharge discount panel from a RechargeDiscount activity, showing a countdown and three
 * tiers of discounted goods, each with a cue text and a mask tip. SetActivity stores the data and
 * builds the panel. The Get_RechargeDiscount command rebuilds it, while ServerTime updates only
 * the countdown. The goods containers are emptied before each build, and the left/right flag
 * alternates across all three tiers without being reset.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 充值折扣活动面板
/// </summary>
public class RechargeDiscountPanel : CommonActivityPanel {
    /// <summary>
    /// 折扣题图
    /// </summary>
    [SerializeField]
    [Header("折扣题图")]
    protected UIImage icon = null;

    /// <summary>
    /// 充值按钮
    /// </summary>
    [SerializeField]
    [Header("充值按钮")]
    protected UIButton recharge_btn = null;

    /// <summary>
    /// 折扣商品容器
    /// </summary>
    [SerializeField]
    [Header("折扣商品容器")]
    protected Transform content = null;

    /// <summary>
    /// 低级
    /// </summary>
    [SerializeField]
    protected Transform lowerGood = null;

    /// <summary>
    /// 中级
    /// </summary>
    [SerializeField]
    protected Transform intermediateGood = null;

    /// <summary>
    /// 高级
    /// </summary>
    [SerializeField]
    protected Transform seniorGood = null;

    /// <summary>
    /// 低级充值需知
    /// </summary>
    [SerializeField]
    protected Text lowerGoodCue = null;

    /// <summary>
    /// 中级充值需知
    /// </summary>
    [SerializeField]
    protected Text intermediateGoodCue = null;

    /// <summary>
    /// 高级充值需知
    /// </summary>
    [SerializeField]
    protected Text seniorGoodCue = null;

    /// <summary>
    /// Indexed by tier as InitRechargeDiscountPanel passes it: 0 lower, 1 intermediate, 2 senior.
    /// </summary>
    [SerializeField]
    protected GameObject[] GoodTipMask = null;

    private RechargeDiscount data = null;

    // 倒计时
    [SerializeField]
    protected Text timeCountDown = null;

    /// <summary>
    /// Reads data, so SetActivity must have run before this is used.
    /// </summary>
    public override ushort ActivitySid
    {
        get
        {
            return data.Sid;
        }
    }

    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();
        (this as ICmdReceiver).RegistCmd("Get_RechargeDiscount");
        (this as ICmdReceiver).RegistCmd("ServerTime");
        recharge_btn.onClick.AddListener(OnClickGoToPay);
    }

    public override void SetActivity(ActivityType activity)
    {
        data = activity as RechargeDiscount;
        InitRechargeDiscountPanel();
    }

    private void OnClickGoToPay()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, PayWindow.PageIndex.Gold);
    }

    private void InitRechargeDiscountPanel()
    {
        bool isLeft = true;
        // Remaining time is the activity's countdown value minus the server's current UTC time.
        timeCountDown.text = Language.Trans("##8711", Number2StringUtils.Number2Time_Ex(data.GetCountDown() - ServerDateSync.Instance.ServerUTC));
        // Indexes 0, 1 and 2 are read below, so the list needs at least three tiers.
        List<List<RechargeDiscountGoods>> allGoods = data.GetDiscountGoodsList();
        ClearGoods(lowerGood);
        ClearGoods(intermediateGood);
        ClearGoods(seniorGood);
        foreach (RechargeDiscountGoods lowergood in allGoods[0])
        {
            // The containers are cleared above, so a repeated refresh rebuilds the goods.
            DiscountPropItem.Create(lowerGood, isLeft, lowergood);
            // Each iteration overwrites the tier's cue and mask tip, so the last goods in a tier
            // decides what they show.
            lowerGoodCue.text = Language.Trans("##10659", data.GetNeedCent(), lowergood.Cent / 100f);
            InitGoodsTip(lowergood.Cent / 100f, data.GetNeedCent(), 0);
            // The flag is not reset between tiers: with three lower goods, the first intermediate
            // goods is created with false.
            isLeft = !isLeft;
        }
        foreach (RechargeDiscountGoods intermediategood in allGoods[1])
        {
            DiscountPropItem.Create(intermediateGood, isLeft, intermediategood);
            intermediateGoodCue.text = Language.Trans("##10659", data.GetNeedCent(), intermediategood.Cent / 100f);
            InitGoodsTip(intermediategood.Cent / 100f, data.GetNeedCent(), 1);
            isLeft = !isLeft;
        }
        foreach (RechargeDiscountGoods seniorgood in allGoods[2])
        {
            DiscountPropItem.Create(seniorGood, isLeft, seniorgood);
            seniorGoodCue.text = Language.Trans("##10659", data.GetNeedCent(), seniorgood.Cent / 100f);
            InitGoodsTip(seniorgood.Cent / 100f, data.GetNeedCent(), 2);
            isLeft = !isLeft;
        }
    }

    private void ClearGoods(Transform container)
    {
        // Walks from the last child down; Unity's Destroy takes effect only at the end of the
        // frame.
        for (int i = container.childCount - 1; i >= 0; i--)
        {
            Destroy(container.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 初始化折扣提示
    /// </summary>
    /// <param name="cent"></param>
    /// <param name="already"></param>
    /// <param name="index"></param>
    private void InitGoodsTip(float cent, float already, byte index)
    {
        // Example: a goods Cent of 5000 gives 50. If GetNeedCent returns 30, remaining is 20 and
        // appears in the tip; if it returns 60, the mask is hidden.
        if (cent <= already)
        {
            GoodTipMask[index].gameObject.SetActive(false);
            return;
        }
        else
        {
            float remaining = cent - already;
            // Expects the mask to hold a child named Image with a Text child named Tip.
            GoodTipMask[index].transform.Find("Image").Find("Tip").GetComponent<Text>().text =
                Language.Trans("##10653", remaining);
        }
    }

    private void UpdateTime()
    {
        // At zero or below, the fixed ##10673 text replaces the formatted time.
        if (data.GetCountDown() - ServerDateSync.Instance.ServerUTC <= 0)
        {
            timeCountDown.text = Language.Trans("##10673");
        }
        else
        {
            timeCountDown.text = Language.Trans("##8711", Number2StringUtils.Number2Time_Ex(data.GetCountDown() - ServerDateSync.Instance.ServerUTC));
        }
    }


    public static RechargeDiscountPanel Create()
    { 
        // Instantiated with no parent, so the caller must place it and call SetActivity.
        GameObject root = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/RechargeDiscount/RechargeDiscountPanel.prefab", null, false);
        RechargeDiscountPanel panel = root.GetComponent<RechargeDiscountPanel>();
        return panel;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        // Base handling runs first for every command, before the two commands handled here.
        base.HandlerCmd(cmd, args);
        if (cmd == "Get_RechargeDiscount")
        {
            InitRechargeDiscountPanel();
        }
        else if (cmd == "ServerTime")
        {
            UpdateTime();
        }
    }
}

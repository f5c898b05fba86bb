/*
 * Two windows for buying props. GoodsQuickBuyWindow lists the market goods for one prop id. It
 * opens the prop-using window straight away when exactly one good exists and stays invisible until
 * market data arrives. PropBuyUsingWindow shows one prop and uses one if any are held, or buys one
 * with gold otherwise. It redraws whenever that prop's data is updated.
 */
using UnityEngine;
using Core;

/// <summary>
/// 道具快速购买窗口
/// </summary>
public class GoodsQuickBuyWindow : UIWindow
{
    [SerializeField]
    protected LoopListController m_scroll;
    [SerializeField]
    protected CanvasGroup canvs;
    /// <summary>
    /// Prop id set from the first init argument; Start reads it.
    /// </summary>
    ushort propSid;

    protected override void Start()
	{
		base.Start();
		this.RegistCmd(CMDDef.Market_Init);

        UpdateDisplay();

    }

    private void UpdateDisplay()
    {
        var goods = Player.Instance.Market.GetGoodsList(propSid);   
        if (goods != null)
        {
            // A single good skips the list: this window is hidden and closed, and the using window
            // opens with that good.
            if (goods.Count == 1)
            {
                canvs.alpha = 0;
                Close();
                UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, (byte)3, goods[0]);
            }
            else {
                // Shrinks by 150 for each missing row; two goods make the background 450 shorter.
                if (goods.Count < 5) {
                    Vector2 size = (background.transform as RectTransform).sizeDelta;
                    (background.transform as RectTransform).sizeDelta = new Vector2(size.x, size.y - 150 * (5-goods.Count));
                }

                m_scroll.SetDatas(goods);
                canvs.alpha = 1;
            }
        }
        else {
            // No market data yet, so the window stays invisible until a Market_Init command runs
            // this again.
            canvs.alpha = 0;
        }
    }

    public override void SetInitParams(params object[] args)
    {
        propSid = (ushort)args[0];
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == CMDDef.Market_Init)
        {
            UpdateDisplay();
        }
    }
}


/// <summary>
/// 道具购买使用窗口
/// </summary>
public class PropBuyUsingWindow : UIWindow
{
	[Header("物品名字"), SerializeField]
	Core.UIText prop_name = null;
	[Header("物品数量"), SerializeField]
	Core.UIText prop_count = null;
	[Header("物品详情"), SerializeField]
	Core.UIText prop_detailed = null;
	[Header("道具图标"), SerializeField]
	Core.UIImage prop_icon = null;
    [Header("价格显示"), SerializeField]
    GameObject price = null;
	[Header("物品价格"), SerializeField]
	Core.UIText coin_count = null;
    [Header("使用按钮"), SerializeField]
    Core.UIButton use_btn = null;
	[Header("按钮文字"), SerializeField]
	Core.UIText btn_text = null;

    System.Action _successCall;
    System.Action _failCall;

    ushort _propSid = 0;
    /// <summary>
    /// Setting the id looks up the prop and redraws at once, so the serialized text fields must
    /// already be assigned.
    /// </summary>
    public ushort PropSid
    {
        get { return _propSid; }
        set
        {
            _propSid = value;
            _prop = Player.Instance.PropMgr.GetProp(value);
            UpdateShow();
        }
    }

    Prop _prop = null;
    Goods goods = null;
    protected override void Awake()
    {
        base.Awake();
        use_btn.onClick.AddListener(OnClick);
        backButton.onClick.AddListener(Close);

        this.RegistCmd(CMDDef.Prop_Update);
    }

    void SetEvent(System.Action successCall, System.Action failCall)
    {
        _successCall = successCall;
        _failCall = failCall;
    }

    void UpdateShow()
    {
        prop_name.text = _prop.Name;
        prop_count.text = _prop.Count.ToString();
        prop_detailed.text = _prop.Desc;

        // A held prop is offered for use; an unheld one shows its coin price and is offered for
        // purchase.
        if (_prop.Count > 0)
        {
            price.SetActive(false);
            btn_text.text = Language.Trans("##8216");//使用
        }
        else
        {
            coin_count.text = _prop.coin.ToString();
            btn_text.text = Language.Trans("##8217");//购买
        }

        prop_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(_prop.icon);
    }

    void OnClick()
    {
        if (_prop.Count > 0)
        {
            // A prop with a use type of zero only shows a tip; the window closes in both cases.
            if (_prop.useType > 0)
            {   
                    new RqtUseProp(_prop, 1).Exec();
            }
            else
            {
                TipsCoontrol.Show(Language.Trans("##8433"), TipType.TWO);
            }
            Close();
        }
        else
        {
            // With too little gold only a tip shows, and the window stays open.
            if (Player.Instance.Gold < _prop.coin)
            {
                TipsCoontrol.Show(Language.Trans("##3109"), TipType.TWO);
            }
            else
            {
                new RqtUsePropByCoin(_prop, 1).Exec();
                Close();
            }
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == CMDDef.Prop_Update)
        {
            Prop p = args[0] as Prop;
            // Updates for other props are ignored.
            if (p.Sid == _propSid)
            {
                _prop = p;
                UpdateShow();
            }
        }
        else if(cmd == CMDDef.Market_Init)
        {
            goods = Player.Instance.Market.GetGoods(_propSid);
            use_btn.interactable = true;
        }
    }

    public override void SetInitParams(params object[] args)
    {
        PropSid = (ushort)args[0];
    }
}

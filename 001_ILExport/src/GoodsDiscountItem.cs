/*
 * A market row for a discounted good: it shows the name, original and discounted prices, a
 * currency icon, the discount percentage and a sold-out state. Its buy handler checks funds before
 * sending RqtBuyDiscountGoods. Create instantiates the prefab and assigns Goods, which draws the
 * row. Resource changes redraw the row fully, while the buy response refreshes only the sold-out
 * look. The assigned Goods is cast to DiscountGoods to read its sold-out flag.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class GoodsDiscountItem : NetWorkCmdComponent
{
    [SerializeField]
    protected PropIcon m_propIcon;
    [SerializeField]
    protected Text m_nameTxt;
    [SerializeField]
    protected Image m_resourceIcon;
    [SerializeField]
    protected Text m_valueTxt;
    [SerializeField]
    protected Image m_resourceDiscountIcon;
    [SerializeField]
    protected Text m_valueDiscountTxt;
    [SerializeField]
    protected Text m_discountPrecentText;

    [SerializeField]
    protected UIButton m_buyButton;

    private Goods m_goods;
    /// <summary>
    /// Setting the good redraws the whole row immediately.
    /// </summary>
    public Goods Goods
    {
        set
        {
            m_goods = value;
            UpdateDisplay();
        }
        get
        {
            return m_goods;
        }
    }

    private void Start()
    {
        // Lets HandlerCmd redraw the row when the player's resources change, which keeps the price
        // colour current.
        this.RegistCmd("Player_SourceChanged");
    }

    public void ClickBuyHandler()
    {
        // A click on a sold-out good does nothing.
        if ((m_goods as DiscountGoods).SellOut) return;
        int costValue = m_goods.GetRealPrice();
        GoodsPriceType costType = m_goods.PriceType;
        if (costType == GoodsPriceType.COIN)
        {
            if (!PrompTools.CheckCoin(costValue))
            {
                return;
            }
        }
        else
        {
            // Non-coin prices are checked against the player's amount of that resource. For
            // example, a price of 500 wood with only 300 wood shows a tip and opens the source
            // window with the wood type and 500.
            if (Player.Instance[(byte)m_goods.PriceType] < costValue)
            {
                TipsCoontrol.Show(Language.Trans("##1642"), 24);
                UIManager.Instance.ShowWindow(WINDOW_DEF.SourcePropWindow, (int)m_goods.PriceType, costValue);
                return;
            }
        }

        new RqtBuyDiscountGoods(m_goods).Exec();
    }

    private void UpdateDisplay()
    {
        m_nameTxt.text = m_goods.GetName();
        // m_valueTxt shows the list price and m_valueDiscountTxt the price actually charged; N0
        // adds group separators and drops decimals, so 12500 shows as 12,500 in an English
        // culture.
        m_valueTxt.text = m_goods.Price.ToString("N0");
        int value = m_goods.GetRealPrice();
        m_valueDiscountTxt.text = value.ToString("N0");

        // The charged price turns red when the player cannot afford it and yellow otherwise.
        if (Player.Instance[(byte)m_goods.PriceType] < value)
        {
            m_valueDiscountTxt.color = ColorCC.RED;
        }
        else
        {
            m_valueDiscountTxt.color = ColorCC.YELLOW;
        }

        Sprite source = null;
        switch (m_goods.PriceType)
        {
            case GoodsPriceType.COIN:
                source = ResourceManager.Instance.GetAsset<Sprite>("RestIconGold");
                break;
            case GoodsPriceType.WOOD:
                source = ResourceManager.Instance.GetAsset<Sprite>("RestIconWood");
                break;
            case GoodsPriceType.IRON:
                source = ResourceManager.Instance.GetAsset<Sprite>("RestIconIron");
                break;
            // Any price type other than coin, wood or iron uses this sprite.
            default:
                source = ResourceManager.Instance.GetAsset<Sprite>("RestIconSliver");
                break;
        }
        m_resourceIcon.sprite = m_resourceDiscountIcon.sprite = source;
        m_resourceIcon.SetNativeSize();
        m_resourceDiscountIcon.SetNativeSize();

        // A Discount of 100 means full price, so the discount badge and the discounted price are
        // hidden. Otherwise the badge shows 100 - Discount, so a Discount of 80 shows 20.
        if (Goods.Discount == 100)
        {
            m_discountPrecentText.transform.parent.gameObject.SetActive(false);
            m_valueDiscountTxt.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            m_discountPrecentText.transform.parent.gameObject.SetActive(true);
            m_valueDiscountTxt.transform.parent.gameObject.SetActive(true);
            m_discountPrecentText.text = Language.Trans("##1205", 100 - Goods.Discount);
        }

        m_propIcon.Prop = m_goods.GetProp();
        bool gray = (m_goods as DiscountGoods).SellOut;
        GetComponent<UIImage>().SetGray(gray, true);
        if (gray)
        {
            m_buyButton.Text = Language.Trans("##1215");
        }
        else
        {
            m_buyButton.Text = Language.Trans("##1190");
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Player_SourceChanged")
        {
            UpdateDisplay();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if (requester is RqtBuyDiscountGoods)
        {
            // Refreshes only the sold-out gray and the button label, reading SellOut from the same
            // goods object.
            bool gray = (m_goods as DiscountGoods).SellOut;
            GetComponent<UIImage>().SetGray(gray, true);
            if (gray)
            {
                m_buyButton.Text = Language.Trans("##1215");
            }
            else
            {
                m_buyButton.Text = Language.Trans("##1190");
            }
        }
    }

    public static GoodsDiscountItem Create(Goods goods)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Market/GoodsDiscountItem.prefab");
        GoodsDiscountItem component = go.GetComponent<GoodsDiscountItem>();
        component.Goods = goods;
        return component;
    }
}

/*
 * Shows one discounted recharge good as a shop cell. Create instantiates the prefab, stores
 * whether the highlight background is shown, then assigns the goods; the property setter draws the
 * labels through UpdateInfo. Tapping opens the prop using window when at least one more can be
 * bought, and otherwise shows a tip. A finished buy request for a discount good redraws the same
 * labels from the goods object the cell holds.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class DiscountPropItem : NetWorkCmdComponent
{
    /// <summary>
    /// Discounted price taken from the goods on the last UpdateInfo.
    /// </summary>
    int money;

    [SerializeField]
    protected Image m_itemBg = null;
    [SerializeField]
    protected Text m_buyLimit = null;
    [SerializeField]
    protected Text m_DiscountTitle = null;
    [SerializeField]
    protected PropIcon m_propIcon = null;
    [SerializeField]
    protected Text m_name = null;
    [SerializeField]
    protected Text m_originalPrice = null;
    [SerializeField]
    protected Text m_Price = null;




    /// <summary>
    /// Set by Create before the goods are assigned; UpdateInfo only ever turns the background on,
    /// never off.
    /// </summary>
    bool isActive = false;
    /// <summary>
    /// 打折道具
    /// </summary>
    public RechargeDiscountGoods RechargeDiscountGoods
    {
        set
        {
            rechargeDiscountGoods = value;
           
            // Every assignment redraws at once, so isActive must already hold its final value by
            // then.
            UpdateInfo();
        }
        get
        {
            return rechargeDiscountGoods;
        }
    }


    RechargeDiscountGoods rechargeDiscountGoods;



    void UpdateInfo()
    {
        Prop prop = Player.Instance.PropMgr.GetProp(rechargeDiscountGoods.PropSid);

        m_propIcon.Prop =rechargeDiscountGoods.GetProp();
        m_name.text = rechargeDiscountGoods.GetName();

        // Integer division applies before the subtraction: a Discount of 200 passes 100 - 20 = 80
        // to the text.
        m_DiscountTitle.text = Language.Trans("##10654", 100-rechargeDiscountGoods.Discount/10);
        // Remaining purchases are BuyLimit - BuyCount, e.g. limit 5 and 2 bought gives 3 of 5.
        // Above the limit neither branch runs and the label keeps its earlier text.
        if (rechargeDiscountGoods.BuyCount <= rechargeDiscountGoods.BuyLimit)
        {
            m_buyLimit.text = Language.Trans("##10113", rechargeDiscountGoods.BuyLimit-rechargeDiscountGoods.BuyCount, rechargeDiscountGoods.BuyLimit);
        }
        // At the limit this second text replaces the one just written, with a remaining count of
        // 0.
        if(rechargeDiscountGoods.BuyCount==rechargeDiscountGoods.BuyLimit)
        {
            m_buyLimit.text = Language.Trans("##10646", rechargeDiscountGoods.BuyLimit-rechargeDiscountGoods.BuyCount, rechargeDiscountGoods.BuyLimit);
        }
        m_Price.text = rechargeDiscountGoods.GetDiscountPrice().ToString();

        money = rechargeDiscountGoods.GetDiscountPrice();

        m_originalPrice.text = rechargeDiscountGoods.Price.ToString();

        if (isActive) m_itemBg.gameObject.SetActive(true);
    }







    public void OnClickGood()
    {
            // The window is only opened when GetMaxBuyCount allows at least one purchase.
            if(rechargeDiscountGoods.GetMaxBuyCount() >= 1)
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow, (byte)5, rechargeDiscountGoods, 1, Language.Trans("##1227"));
            }
            else
            {
                TipsCoontrol.Show(Language.Trans("##10688"));
            }
    }


    public static DiscountPropItem Create(Transform t, bool isActive, RechargeDiscountGoods RechargeDiscountGoods)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/RechargeDiscount/DiscountProp.prefab");
        DiscountPropItem ceil = go.GetComponent<DiscountPropItem>();
        // Must come before the goods are assigned, because that assignment is what reads it.
        ceil.isActive = isActive;

        ceil.RechargeDiscountGoods = RechargeDiscountGoods;

        // Passing false keeps the prefab's local layout under the new parent.
        ceil.transform.SetParent(t.transform, false);
        return ceil;
    }



    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        // Other requests are ignored; the redraw reads the goods object this cell already holds.
        if(requester is RqtBuyRechargeDiscountGood)
        {
            UpdateInfo();
        }
    }





}

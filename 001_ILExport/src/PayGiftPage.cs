/*
 * Renders one purchasable gift pack as a page. Assigning PayGift fills the banner, texts,
 * discounted price line, optional hero image and a pooled list of reward items, then refreshes the
 * countdown and the purchase-limit text. The "ServerTime" command keeps the countdown current.
 * ReducePayCount and OnClickBuy connect the page to the payment flow, and the Create overloads
 * build it from its prefab with data already set.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 礼包单页
/// </summary>
public class PayGiftPage : CmdComponent
{
    #region UI和参数

    [SerializeField]
    Transform content = null;
    [SerializeField]
    UIImage banner_Image = null;
    [SerializeField]
    UIImage hero_Image = null;
    [SerializeField]
    UIText title_Text = null;
    [SerializeField]
    UIText detailed_Text = null;
    [SerializeField]
    UIText percent_Text = null;
    [SerializeField]
    UIText middle_Text = null;
    [SerializeField]
    UIText time_Text = null;
    [SerializeField]
    UIText beforePrice_Text = null;
    [SerializeField]
    UIButton currentlyPriceBtn = null;
    [SerializeField]
    UIImage currentlyPriceBtn_Img = null;

    /// <summary>
    /// Instantiated once, on the first InitData, and placed under content after the reward items
    /// created in that call.
    /// </summary>
    RectTransform payGiftItemsSeat = null;


    /// <summary>
    /// Reused across InitData calls: items are created only when the list is short, and any extras
    /// are deactivated.
    /// </summary>
    List<PayGiftItem> giftItems;

    PayGift data;

    /// <summary>
    /// 礼包数据
    /// </summary>
    public PayGift PayGift
    {
        get { return data; }
        set
        {
            data = value;
            InitData();
        }
    }

    #endregion

    protected override void Awake()
    {
        base.Awake();
        giftItems = new List<PayGiftItem>();
        // Ties this page to HandlerCmd, which refreshes the remaining-time text on each
        // "ServerTime" command.
        this.RegistCmd("ServerTime");
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    void InitData()
    {
        // Expects model.Price to be a currency prefix followed by a number, for example "$9.99":
        // idx points at the 9 and the prefix is "$"; the amount, 9.99, is the model's PriceAmount.
        banner_Image.sprite = ResourceManager.Instance.GetAsset<Sprite>(data.BannerImage);
        title_Text.text = Language.Trans("##" + data.Title);
        percent_Text.text = data.Discount + "%";
        detailed_Text.text = Language.Trans("##" + data.Content);
        PayModel model = Player.Instance.PayGroup.GetModelById(data.PayId);
        int idx = StringFormat.IndexOfFirstNumber(model.Price);
        // The amount is taken as a number, not parsed from the price text, whose decimal
        // separator follows the culture it was written in.
        float floatOld = (float)model.PriceAmount;
        string icon = model.Price.Substring(0, idx);
        // For example, PriceAmount 20 with Discount 50 gives floatNew 20 * 0.5 = 10, which is
        // formatted and appended to the currency prefix.
        float floatNew = floatOld * (data.Discount * 1.0f / 100);
        beforePrice_Text.text = icon + UtilsApplication.FloatFormat(floatNew, 2);
        currentlyPriceBtn.Text = model.Price;
        //英雄展示图
        if (data.GiftType == PayGift.PayGiftType.Hero)
        {
            // Shown only for hero packs. It loads the hero's bust sprite by the pack's HeroSid.
            Hero hero = BaseConfig<Hero, HeroFactory>.CreateEntity(data.HeroSid);
            hero_Image.gameObject.SetActive(true);
            hero_Image.sprite = ResourceManager.Instance.GetAsset<Sprite>(hero.t_bust);
        }
        else
        {
            hero_Image.gameObject.SetActive(false);
        }
        //礼包物品
        List<IDataDisplayIcon> list = data.Award.GetAllAward();
        for (int i = 0; i < list.Count; i++)
        {
            // Reuses item i if it exists and otherwise creates it under content, so the pool grows
            // to the largest reward list seen.
            if (giftItems.Count <= i)
            {
                PayGiftItem item = PayGiftItem.Create();
                item.transform.SetParent(content, false);
                giftItems.Add(item);
            }
            else
                giftItems[i].gameObject.SetActive(true);
            giftItems[i].Award = list[i];
            bool isSpecial = CheckIsSpecial(giftItems[i]);
            if (isSpecial)
            {
                giftItems[i].ShowEffect = true;
                // Special items are moved to the front one after another, so the last special item
                // processed ends up first.
                giftItems[i].transform.SetSiblingIndex(0);
            }
            else
            {
                giftItems[i].ShowEffect = false;
            }
        }
        // Hides pooled items left over from an earlier, longer reward list.
        if (giftItems.Count > list.Count)
        {
            for (int i = list.Count; i < giftItems.Count; i++)
            {
                giftItems[i].gameObject.SetActive(false);
            }
        }
        if (payGiftItemsSeat == null)
        {
            payGiftItemsSeat = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/Pay/Gift/PayGiftItemsSeat.prefab").transform as RectTransform;
            payGiftItemsSeat.transform.SetParent(content, false);
        }

        ServerTimeFunction();
        UpdatePayCount();
    }
    /// <summary>
    /// 检查是否稀有物品
    /// </summary>
    bool CheckIsSpecial(PayGiftItem item)
    {
        // Heroes are always special. Equipment and props are special only when the pack lists
        // their sid. Any other reward type is not special.
        bool isSpecial = false;
        IDataDisplayIcon award = item.Award;
        if (award is HeroEquip)
        {
            HeroEquip equip = award as HeroEquip;
            if (data.IsEquipSpecial(equip.Sid))
            {
                isSpecial = true;
            }
        }
        else if (award is Prop)
        {
            Prop prop = award as Prop;
            if (data.IsPropSpecial(prop.Sid))
            {
                isSpecial = true;
            }
        }
        else if (award is Hero)
        {
            isSpecial = true;
        }
        else
        {
            isSpecial = false;
        }
        return isSpecial;
    }

    /// <summary>
    /// 更新可支付次数
    /// </summary>
    void UpdatePayCount()
    {
        string str = string.Empty;
        // The button is re-enabled first, so a page that was disabled earlier becomes buyable
        // again when a later call finds a positive limit.
        currentlyPriceBtn.enabled = true;
        currentlyPriceBtn.SetGray(false, true);
        currentlyPriceBtn_Img.raycastTarget = true;
        // The lifelong limit takes priority, then the total limit, then the daily one. The total
        // and daily limits share the same text key.
        if (data.LifeLongLimit > 0)
        {
            //单次可购买的次数
            str = Language.Trans("##3182", data.LifeLongLimit);
        }
        else if (data.TotalBuyLimit > 0)
        {
            //购买总限制次数
            str = Language.Trans("##3181", data.TotalBuyLimit);
        }
        else if (data.DailyBuyLimit > 0)
        {
            //每日限制次数
            str = Language.Trans("##3181", data.DailyBuyLimit);
        }
        else
        {
            str = Language.Trans("##3185");
            // Once all limits reach 0, the button is disabled until the data is set again with a
            // positive limit.
            currentlyPriceBtn.enabled = false;
            currentlyPriceBtn.SetGray(true, true);
            currentlyPriceBtn_Img.raycastTarget = false;
        }
        middle_Text.text = str;
    }
    /// <summary>
    /// 减少可支付次数
    /// </summary>
    public void ReducePayCount()
    {
        // Decrements the pack's count through the data object, then re-evaluates which limit text
        // to show and whether the button stays enabled.
        data.ReduceByCount();
        UpdatePayCount();
    }
    /// <summary>
    /// 点击购买按钮
    /// </summary>
    public void OnClickBuy()
    {
        // Only starts the payment. PayGiftPanel handles completion when it receives
        // "Pay_Complete".
        Player.Instance.PayGroup.Pay(data.PayId);
    }
    /// <summary>
    /// 点击banner
    /// </summary>
    public void OnClickBanner()
    {
        if (data.GiftType == PayGift.PayGiftType.Hero)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.HeroPreviewWindow, data.HeroSid);
        }
        else
        {
            Debug.Log("点击banner！");
        }
    }

    /// <summary>
    /// Parents the page under the given component. The overload below creates it without a parent,
    /// for callers that place it themselves.
    /// </summary>
    public static PayGiftPage Create(Component parent, PayGift giftData)
    {
        PayGiftPage obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/Pay/Gift/PayGiftPage.prefab", parent.transform, false)
            .GetComponent<PayGiftPage>();
        obj.PayGift = giftData;
        return obj;
    }
    public static PayGiftPage Create(PayGift giftData)
    {
        PayGiftPage obj = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/Pay/Gift/PayGiftPage.prefab")
            .GetComponent<PayGiftPage>();
        obj.PayGift = giftData;
        return obj;
    }
    private void ServerTimeFunction()
    {
        // Both values are taken as seconds in server UTC. Once the pack has ended, the difference
        // is negative and is passed to TimeFormat as it is.
        int leftTime = data.EndTime - ServerDateSync.Instance.ServerUTC;
        time_Text.text = StringFormat.TimeFormat(leftTime);
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            ServerTimeFunction();
        }
    }
}

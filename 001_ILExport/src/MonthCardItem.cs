/*
 * Draws one month or week card row. Create instantiates it under the parent and assigns Target,
 * whose setter fills the texts, chooses between the claim and buy buttons, and adds award icons.
 * The texts depend on whether the card has started. Buying goes through the player's pay group
 * with the card's recharge sid. Claiming disables the button and sends RqtGetMonthCard, and
 * MonthCardPanel rebuilds its rows when that claim is refused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;
using UnityEngine.UI;

public class MonthCardItem : MonoBehaviour
{
    /// <summary>
    /// 目标
    /// </summary>
    public MonthCardTarget Target
    {
        get
        {
            return target;
        }
        set
        {
            target = value;
            // Each assignment redraws, and that redraw also adds award icons.
            UpdateDisplay();
        }
    }

    [Header("活动标题")]
    [SerializeField]
    private UIText m_title = null;
    [Header("推荐提示")]
    [SerializeField]
    GameObject m_tipObj = null;
    [Header("奖励容器")]
    [SerializeField]
    Transform m_awardPanel = null;
    [SerializeField]
    [Header("总奖励容器")]
    Transform m_totalAwardPanel = null;
    [Header("月/周卡图标")]
    [SerializeField]
    UIImage m_icon = null;
    [Header("现价文本(按钮文字)")]
    [SerializeField]
    UIText m_price = null;
    [SerializeField]
    [Header("领取奖励")]
    UIButton m_recivedBtn = null;
    [Header("购买月卡")]
    [SerializeField]
    UIButton m_buyBtn = null;
    [Header("剩余天数")]
    [SerializeField]
    UIText m_residuceTxt = null;
    [Header("发光背景")]
    [SerializeField]
    GameObject m_light = null;
    [Header("领取提示")]
    [SerializeField]
    UIText m_recivedTip = null;

    MonthCardTarget target = null;

    private void Awake()
    {
        m_buyBtn.onClick.AddListener(OnClickBuy);
        m_recivedBtn.onClick.AddListener(OnClickRecived);
    }

    private void UpdateDisplay()
    {
        // With no target nothing is drawn, so the prefab keeps its default texts.
        if (Target == null)
            return;
        DateTime utc = ServerDateSync.Instance.Convert2ServerDataTime(ServerDateSync.Instance.ServerUTC);

        int daysOfSeconds = ServerDateSync.Instance.GetDaysOfSeconds(0, ServerDateSync.Instance.ServerUTC);
        var award = Target.Award;

        var days= Target.ResidueDay;

        // A started card shows the price through a translated format together with the remaining
        // days. A card that has not started shows the raw price string.
        if(target.Start)
        {
            m_price.text = Language.Trans("##8747", Target.BuyCard.Price);
            m_residuceTxt.text = Language.Trans("##8658",days);
            m_recivedTip.text = Language.Trans("##8766");
        }
        else
        {
            m_price.text = Target.BuyCard.Price;
            m_residuceTxt.text = Language.Trans("##8742", days);
            m_recivedTip.text = Language.Trans("##8657");
        }


        // A claimable card shows the claim button and glow and hides buy. Otherwise only the buy
        // button is visible.
        bool canRecived = target.CanRecived;

        m_recivedBtn.gameObject.SetActive(canRecived);
        m_light.SetActive(canRecived);
        m_buyBtn.gameObject.SetActive(!canRecived);

        //推荐月卡状态判定
        m_tipObj.SetActive(Target.Recommend);

        //月卡标题判定
        m_title.text = Target.Name;
        //月卡icon
        m_icon.sprite = Target.Icon;



        // Icons are added without clearing either container, so a fresh display needs a new row,
        // which is what the panel's rebuild creates.
        List<IDataDisplayIcon> awardLst = award.GetAllAward();

        foreach (var ad in awardLst)
        {
            ActivityAwardIcon.Create(m_awardPanel, ad);
            // The total shows each award scaled by the remaining days: 50 per day over 30 days
            // gives 1500.
            ActivityAwardIcon.Create(m_totalAwardPanel, ad).SetCount(ad.GetCount()*days);
        }

    }

    void OnClickBuy()
    {
        // Payment is keyed by rechargeSid, while the claim below uses the card's Sid.
        Player.Instance.PayGroup.Pay(target.rechargeSid);
    }

    void OnClickRecived()
    {
        // Disabled and grayed straight away so repeated taps can't send the claim request twice;
        // a refused claim makes the panel draw its rows again.
        m_recivedBtn.interactable = false;
        m_recivedBtn.SetGray(true, true);
        new RqtGetMonthCard(target.Sid).Exec();
    }

    public void OnClickInfo()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MonthCardInfoWindow);
    }

    public static MonthCardItem Create(Component parent, MonthCardTarget monthCardTarget)
    {
        // Created directly under the parent's transform, then drawn by assigning Target.
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/MonthCard/MonthCardItem.prefab", parent.transform);

        var item = go.GetComponent<MonthCardItem>();

        item.Target = monthCardTarget;

        return item;
    }
}

/*
 * Shows one item's name, count, description and icon, and makes the single action button either a
 * use button or a buy button with a price, depending on whether the player owns any. The caller
 * passes the item id and a use callback through SetInitParams. Assigning PropSid fills the
 * display, then fetches the market entry, then sets the button, which reads both. A Market_Init
 * command fetches the market entry again and redraws the button. The button runs the caller's
 * callback and closes the window, and a click on the window's own root object also closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using UnityEngine.Events;
using System;
using UnityEngine.EventSystems;
/// <summary>
/// 购买并使用
/// </summary>
public class PropBuyOrUseWindow : UIWindow, IPointerClickHandler
{
    [Header("物品名字")]
    [SerializeField]
    private UIText prop_name = null;

    [Header("物品数量")]
    [SerializeField]
    private UIText prop_count = null;

    [Header("物品详情")]
    [SerializeField]
    private UIText prop_detailed = null;

    [Header("道具图标")]
    [SerializeField]
    private UIImage prop_icon = null;

    [Header("物品价格")]
    [SerializeField]
    private UIText coin_count = null;

    [Header("价格对象")]
    [SerializeField]
    private GameObject price_obj = null;

    [Header("使用按钮")]
    [SerializeField]
    private UIButton buy_btn = null;

    [Header("按钮文字")]
    [SerializeField]
    private UIText btn_text = null;

    private Goods goods = null;
    private Prop prop = null;
    /// <summary>
    /// The setter's order matters: UpdateDisplay fills prop, which UpdateButton then reads, so
    /// swapping the calls would test a stale or null prop.
    /// </summary>
    public ushort PropSid {
        get{
            return _propSid;
        }
        set{
            _propSid = value;
            UpdateDisplay();
            goods = Player.Instance.Market.GetGoods(value);
            UpdateButton();
        }
    }
    private ushort _propSid;
    public System.Action UseAction { get;private set;}
    protected override void Awake()
    {
        base.Awake();
        ExtensionICmdReceiver.RegistCmd(this,CMDDef.Market_Init,false,CmdPriority.WINDOW);
        titleText.text = Language.Trans("##8435");
        backButton.onClick.AddListener(Close);
        buy_btn.onClick.AddListener(Buy);
    }

    public override void SetInitParams(params object[] args)
    {
        // args[0] must be a boxed ushort and args[1] an Action; the id is applied before the
        // callback is checked, so the display is already filled when the exception is thrown.
        PropSid = (ushort)args[0];
        UseAction = args[1] as Action;
        if(UseAction == null)
        {
            throw new ArgumentNullException("请传入物品使用逻辑，或检查物品类型，是否可以使用购买并使用的窗口：PropBuyUsingWindow");
        }
    }

    private void UpdateDisplay()
    {
        prop = Player.Instance.PropMgr.GetProp(PropSid);
        prop_name.text = prop.Name;
        prop_count.text = prop.Count +"";
        prop_detailed.text = prop.Desc;
        prop_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(prop.GetIcon());
    }

    private void UpdateButton()
    {
        // With copies owned, the button uses and the price is hidden. With none owned, the price
        // shows and the button buys, but it is disabled and greyed while there is no market entry,
        // and the price text is left as it was.
        if(prop.Count > 0)
        {
            btn_text.text =Language.Trans("##8216");
            buy_btn.interactable = true;
            buy_btn.SetGray(false);
            buy_btn.GetComponent<UIImage>().sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_btn_001");
            price_obj.SetActive(false);
        }
        else
        {
            btn_text.text = Language.Trans("##8217");
            price_obj.SetActive(true);
            if (goods == null)
            {
                buy_btn.interactable = false;
                buy_btn.SetGray(true);
            }
            else
            {
                buy_btn.interactable = true;
                buy_btn.SetGray(false);
                // Enough gold shows the plain price; e.g. Gold 50 against Price 80 sends the price
                // through the ##Red translation instead.
                if (Player.Instance.Gold >= goods.Price)
                {
                    coin_count.text = goods.Price.ToString();
                }
                else
                {
                    coin_count.text = Language.Trans("##Red",goods.Price.ToString());
                }
            }
        }
    }

    private void Buy()
    {
        UseAction();
        Close();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd,args);
        if(cmd == CMDDef.Market_Init)
        {
            goods = Player.Instance.Market.GetGoods(PropSid);
            UpdateButton();
        }
    }
    #region IPointerClickHandler implementation
    public void OnPointerClick (PointerEventData eventData)
    {
        // pointerEnter equals the window root only when the click lands on the root itself rather
        // than on one of its children.
        if(eventData.pointerEnter == gameObject)
        {
            Close();
        }
    }
    #endregion
}

/*
 * Shows one goods entry with its icon, name, owned count and price, and sends a buy request when
 * its button is clicked. Setting Data refreshes the display from the player's props and the
 * player's post permissions, and the click handler reads the same Data.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegionGoodsItem : MonoBehaviour
{
	[SerializeField] protected PropIcon _uiIcon;
	[SerializeField] protected Text _uiName;
	[SerializeField] protected Text _uiOwnCount;
	[SerializeField] protected Core.UIButton _uiBuyButton;
	[SerializeField] protected RichText _uiPrice; 

	protected LegionGoods _data;
	public LegionGoods Data
	{
		get { return _data; }
		set
		{
			_data = value;
			UpdateState();
		}
	}

	protected void Awake()
	{
		// The handler is registered once per instance, so reassigning Data never adds a second
		// handler.
		_uiBuyButton.onClick.AddListener(ClickBuyHandler);
	}
	
	protected void UpdateState()
	{
        Player player = Player.Instance;

        // The owned count stays 0 for goods that are not props, and for props the player does not
        // hold.
        int count = 0;
        if (_data.Type == GoodsType.PROP)
        {
            Prop prop = player.PropMgr.GetProp(_data.PropSid);
            if (prop != null)
            {
                count = prop.Count;
            }
        }

        _uiIcon.Prop = _data.GetProp();
        _uiName.text = _data.GetName();
        _uiOwnCount.text = Core.Language.Trans("##LegionStore_Have", count);
        _uiPrice.text = Core.Language.Trans("##LegionStore_Price", string.Format("{0:N0}", _data.Price));

        // 权限判定
        long mask = player.LegionMgr.Self.SelfMemberInfo.Post.Jurisdiction;
        // Post-limited goods need bit 0x20000 of the post's permission mask, and other goods need
        // bit 0x10000. Without the matching bit the button is greyed and disabled.
        if ((_data.IsPostLimit && (mask & 0x20000L) > 0) ||
            (!_data.IsPostLimit && (mask & 0x10000L) > 0))
        {
            _uiBuyButton.SetGray(false, true);
            _uiBuyButton.enabled = true;
        }
        else
        {
            _uiBuyButton.SetGray(true, true);
            _uiBuyButton.enabled = false;
        }
	}

    public void ClickBuyHandler()
    {
        int price = _data.GetRealPrice();
        // Only honor-priced goods are checked here, against the real price. Other price types go
        // straight to the request.
        if (_data.PriceType == GoodsPriceType.LEGION_HONOR)
        {
            if (Player.Instance.LegionMgr.Self.SelfMemberInfo.Honor < price)
            {
                TipsCoontrol.Show(Core.Language.Trans("##LegionStore_HonorNotEnough"), 24);
                return;
            }
        }

        new RqtBuyLegionGoods(_data).Exec();
    }
}

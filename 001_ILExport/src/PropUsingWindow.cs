/*
 * Lets the player choose how many of one prop to use, buy, or buy and use, depending on a mode
 * byte passed to SetInitParams. SetInitParams picks the prop or goods and the upper bound m_max.
 * Start then fills in the labels and syncs the slider. The slider, the minus and plus buttons and
 * the input field all keep m_count within 1..m_max, and the slider handler writes the count along
 * with its price or resulting resource total back to the UI. The use button sends the request for
 * the mode, after a coin check in the paid modes, and the window closes when the matching response
 * arrives.
 */
using Core;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PropUsingWindow : UIWindow
{
	/// <summary>
	/// Mode values read from args[0]. Modes 1 and 2 both fall through to the branches that price by
	/// m_prop.coin; mode 2 also uses every held copy once the coin purchase answers.
	/// </summary>
	public const byte Use = 0;

	public const byte BuyAndUse = 1;

	public const byte BuyAndUse_UseAllProp = 2;

	public const byte Buy = 3;

	public const byte SubGoldBuy = 4;

	public const byte RechargeDiscountBuy = 5;

	private byte type;

	private Prop m_prop;

	private Goods m_goods;

	[SerializeField]
	protected PropIcon m_propIcon;

	[SerializeField]
	protected Text m_nameTxt;

	[SerializeField]
	protected Text m_descTxt;

	[SerializeField]
	protected Text m_ownTxt;

	[SerializeField]
	protected LanguageTransUtils m_titleDesc;

	[SerializeField]
	protected Slider m_slider;

	[SerializeField]
	protected Button m_reduceBtn;

	[SerializeField]
	protected Button m_addBtn;

	[SerializeField]
	protected InputField m_inputText;

	[SerializeField]
	protected UIButton m_useBtn;

	[SerializeField]
	protected UIImage coinIcon = null;

	[SerializeField]
	protected UIText UseCue = null;

	/// <summary>
	/// Quantity chosen, kept between 1 and m_max by every input path.
	/// </summary>
	private int m_count = 1;

	/// <summary>
	/// Upper bound for m_count; each branch of SetInitParams clamps it to at least 1.
	/// </summary>
	private int m_max = 1;

	protected override void Awake()
	{
		base.Awake();
		((UnityEvent)base.backButton.onClick).AddListener(new UnityAction(Close));
		((UnityEvent)m_reduceBtn.onClick).AddListener(new UnityAction(ReduceButtonClick));
		((UnityEvent)m_addBtn.onClick).AddListener(new UnityAction(AddButtonClick));
		((UnityEvent)m_useBtn.onClick).AddListener(new UnityAction(UsingButtonClick));
		((UnityEvent<float>)m_slider.onValueChanged).AddListener(new UnityAction<float>(SliderChangedHandler));
	}

	protected override void Start()
	{
		UpdateDisplay();
	}

	private void UpdateDisplay()
	{
		m_propIcon.Prop = m_prop;
		m_nameTxt.text = m_prop.Name;
		m_descTxt.text = m_prop.Desc;
		m_ownTxt.text = Language.Trans("##1209", Player.Instance.PropMgr.GetProp(m_prop.Sid).Count);
		// When the count is 1, the slider may already sit at 0, so setting it could leave the text
		// unfilled; calling the handler directly fills in the count and price.
		if (m_count != 1)
		{
			SetSliderValue(m_count);
		}
		else
		{
			SliderChangedHandler(0f);
		}
		// Paid modes get the gold button with yellow text shifted right to make room for the coin
		// icon, mode 4 swaps in a different coin sprite, and mode 0 hides the icon.
		if (type == 4)
		{
			coinIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("sub_Gold");
		}
		if (type != 0)
		{
			((Image)((Component)m_useBtn).GetComponent<UIImage>()).sprite = ResourceManager.Instance.GetAsset<Sprite>("Gold_btn");
			((Graphic)m_useBtn.uiText).color = ColorCC.BUTTON_YELLOW;
			((Transform)m_useBtn.uiText.transform as RectTransform).anchoredPosition = new Vector2(20f, 6f);
		}
		else
		{
			((Behaviour)coinIcon).enabled = false;
		}
	}

	private void ReduceButtonClick()
	{
		m_count--;
		m_count = ((m_count < 1) ? 1 : m_count);
		// This branch runs only when m_max > 1, so the divisor is never zero; the slider change
		// then recomputes the count and labels through SliderChangedHandler.
		if (m_count > 1)
		{
			m_slider.value = (float)(m_count - 1) / (float)(m_max - 1);
		}
		else
		{
			m_slider.value = 0f;
		}
	}

	private void AddButtonClick()
	{
		m_count++;
		m_count = ((m_count > m_max) ? m_max : m_count);
		// Mirrors the minus button; at the cap, the slider is pinned to 1 so the handler maps it
		// back to exactly m_max.
		if (m_count < m_max)
		{
			m_slider.value = (float)(m_count - 1) / (float)(m_max - 1);
		}
		else
		{
			m_slider.value = 1f;
		}
	}

	public void InputFieldEndEditor(string text)
	{
		// Reads the field's own text rather than the parameter, treats an empty field as 1, and
		// clamps the result to 1..m_max before syncing the slider.
		string text2 = m_inputText.text;
		if (string.IsNullOrEmpty(text2))
		{
			text2 = "1";
		}
		int num = int.Parse(text2);
		num = Mathf.Clamp(num, 1, m_max);
		m_inputText.text = num.ToString();
		SetSliderValue(num);
	}

	private void UpdateResCount()
	{
		if (m_prop != null)
		{
			// For prop types 1 to 3, shows the player's amount of that resource plus count times
			// the prop value: holding 1000 with value 500 and count 3 shows 2,500.
			if (m_prop.type == 1 || m_prop.type == 2 || m_prop.type == 3)
			{
				((Component)UseCue).gameObject.SetActive(true);
				UseCue.text = Language.Trans("##10722", Number2StringUtils.NumberFormatByChar(Player.Instance[m_prop.type] + m_count * m_prop.value, ','));
			}
			else if (m_prop.type == 6)
			{
				((Component)UseCue).gameObject.SetActive(true);
				UseCue.text = Language.Trans("##10722", Number2StringUtils.NumberFormatByChar(GamblingManager.Instance.GetGamblingCion() + m_prop.value * m_count, ','));
			}
		}
	}

	private void SliderChangedHandler(float value)
	{
		if (value == 0f)
		{
			m_count = 1;
		}
		else if (value == 1f)
		{
			m_count = m_max;
		}
		else
		{
			// Maps the slider back to a count: with m_max 11 and value 0.35, 1 + ceil(3.5) gives
			// 5. The exact ends are handled separately so 0 and 1 always hit 1 and m_max.
			m_count = 1 + (int)Mathf.Ceil(value * (float)(m_max - 1));
		}
		// Mode 0 shows the resulting resource total; modes 3 and 4 price by the goods' real price,
		// mode 5 by its discount price, and the rest by the prop's coin cost, each formatted with
		// group separators.
		if (type == 0)
		{
			m_inputText.text = m_count.ToString();
			UpdateResCount();
		}
		else if (type == 3)
		{
			m_inputText.text = m_count.ToString();
			m_useBtn.Text = (m_count * m_goods.GetRealPrice()).ToString("N0");
		}
		else if (type == 4)
		{
			m_inputText.text = m_count.ToString();
			m_useBtn.Text = (m_count * m_goods.GetRealPrice()).ToString("N0");
		}
		else if (type == 5)
		{
			m_inputText.text = m_count.ToString();
			m_useBtn.Text = (m_count * ((RechargeDiscountGoods)m_goods).GetDiscountPrice()).ToString("N0");
		}
		else
		{
			m_inputText.text = m_count.ToString();
			m_useBtn.Text = (m_count * m_prop.coin).ToString("N0");
		}
	}

	private void SetSliderValue(int value)
	{
		if (value <= 1)
		{
			m_count = 1;
			m_slider.value = 0f;
		}
		else if (value >= m_max)
		{
			m_count = m_max;
			m_slider.value = 1f;
		}
		else
		{
			m_count = value;
			// Inverse of the slider mapping: a count of 5 with m_max 11 gives 0.4.
			m_slider.value = (float)(m_count - 1) / (float)(m_max - 1);
		}
	}

	private void UsingButtonClick()
	{
		// Only mode 0 sends its request without a coin check; each paid mode checks the total cost
		// in the currency it spends.
		if (type == 0)
		{
			new RqtUseProp(m_prop, m_count).Exec();
		}
		else if (type == 3)
		{
			if (PrompTools.CheckCoin(m_count * m_goods.GetRealPrice()))
			{
				new RqtBuyGoods(m_goods, m_count).Exec();
			}
		}
		else if (type == 4)
		{
			if (PrompTools.CheckSubCoin(m_count * m_goods.GetRealPrice()))
			{
				new RqtBuySubGoldGoods((SubGoldGoods)m_goods, m_count).Exec();
			}
		}
		else if (type == 5)
		{
			if (PrompTools.CheckCoin(m_count * ((RechargeDiscountGoods)m_goods).GetDiscountPrice()))
			{
				new RqtBuyRechargeDiscountGood((RechargeDiscountGoods)m_goods, m_count).Exec();
			}
		}
		else if (PrompTools.CheckCoin(m_count * m_prop.coin))
		{
			new RqtUsePropByCoin(m_prop, m_count).Exec();
		}
	}

	public override void SetInitParams(params object[] args)
	{
		// args[0] is the mode and args[1] the prop or goods; the optional args[2] gives a starting
		// count, and the optional args[3] replaces the title description with green text.
		if (args.Length != 0)
		{
			type = (byte)args[0];
			if (type == 0)
			{
				m_prop = (Prop)args[1];
				// Using is capped by the held count, and then at 999.
				m_max = m_prop.Count;
				m_max = Mathf.Clamp(m_max, 1, 999);
			}
			else if (type == 3)
			{
				titleText.text = Language.Trans("##1190");
				m_goods = (Goods)args[1];
				m_prop = m_goods.GetProp();
				// Gold divided by unit price, floored, then clamped to 1..100: 2500 gold at 300
				// each gives 8.
				m_max = (int)Player.Instance.Gold / m_goods.GetRealPrice();
				m_max = Mathf.Clamp(m_max, 1, 100);
			}
			else if (type == 4)
			{
				titleText.text = Language.Trans("##1190");
				SubGoldGoods subGoldGoods = (SubGoldGoods)args[1];
				m_prop = subGoldGoods.GetProp();
				// Remaining purchases under the goods' buy limit; with the clamp the result is at
				// least 1.
				m_max = subGoldGoods.BuyLimit - subGoldGoods.BuyCount;
				m_max = Mathf.Clamp(m_max, 1, m_max);
				m_goods = subGoldGoods;
			}
			else if (type == 5)
			{
				titleText.text = Language.Trans("##1190");
				m_goods = (Goods)args[1];
				m_prop = m_goods.GetProp();
				m_max = ((RechargeDiscountGoods)m_goods).GetMaxBuyCount();
				m_max = Mathf.Clamp(m_max, 1, m_max);
			}
			else
			{
				titleText.text = Language.Trans("##1190");
				m_prop = (Prop)args[1];
				m_max = (int)Player.Instance.Gold / m_prop.coin;
				m_max = Mathf.Clamp(m_max, 1, 100);
			}
			if (args.Length > 2)
			{
				// Clamping runs after m_max is set, so a suggested count larger than allowed drops
				// to m_max and a count of zero or less rises to 1.
				m_count = (int)args[2];
				m_count = Mathf.Clamp(m_count, 1, m_max);
			}
			if (args.Length > 3)
			{
				m_titleDesc.Text = "";
				UIText component = ((Component)m_titleDesc).GetComponent<UIText>();
				((Graphic)component).color = ColorCC.BUTTON_GREEN;
				component.text = (string)args[3];
			}
		}
	}

	public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
	{
		base.HandlerNetWorkCmd(requester, response);
		if (requester is RqtUseProp || requester is RqtBuyGoods || requester is RqtBuySubGoldGoods || requester is RqtBuyRechargeDiscountGood)
		{
			Close();
		}
		else if (requester is RqtUsePropByCoin)
		{
			// For mode 2, the coin use is followed by using every held copy; the prop is read
			// again from the manager to get its current count.
			if (type == 2)
			{
				Prop prop = Player.Instance.PropMgr.GetProp(m_prop.Sid);
				new RqtUseProp(prop, prop.Count).Exec();
			}
			Close();
		}
	}
}

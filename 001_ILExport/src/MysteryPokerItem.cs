/*
 * Builds gambling "poker" card items and a preview window that lays fifteen of them out in five
 * colored rows. Create instantiates each card from a prefab and sets its row, ID, color and price
 * before its prize data, because the prize-data setter redraws the card at once. Handler methods
 * switch a card between a clickable, priced face-down look and a revealed prize look. A
 * RqtGuessBox response reveals a card only after SetPokerStatus(true). The window rebuilds every
 * card when it gets its preview or login command.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;



public class MysteryPokerItem : NetWorkCmdComponent {
	[SerializeField]
	protected Text m_goldNum = null;
	[SerializeField]
	protected PropIcon m_propIcon = null;
	[SerializeField]
	protected Image m_goldIcon = null;
	[SerializeField]
	protected UIImage m_pokerImg = null;
	[SerializeField]
	protected Image m_mask = null;
	[SerializeField]
	protected Transform m_getImage = null;
	/// <summary>
	/// Sprite keys append the color digit and then a state digit. For example, color 2 with suffix
	/// "1" gives "Gambling_Img21". Suffix "1" is the face-down priced look and "0" is the revealed
	/// look.
	/// </summary>
	string ImgName = "Gambling_Img";
	public const byte COLORYELLOW = 0;
	public const byte COLORGREEN = 1;
	public const byte COLORBLUE = 2;
	public const byte COLORVIOLET = 3;
	public const byte COLORORANGE = 4;
	[SerializeField]
	protected int LuckyDrawPrice;
	byte ID;
	byte color;
	byte index;
	byte state = 0;
	bool isOpen = false;
	private GamblingPrizeData gamblingPrizeData;
	/// <summary>
	/// Assigning runs UpdateInfo, which reads color and state, so those fields must be set first.
	/// Create does this in that order.
	/// </summary>
	public GamblingPrizeData GamblingPrizeData
	{
		set
		{
			gamblingPrizeData = value;
			UpdateInfo();
		}
		get
		{
			return gamblingPrizeData;
		}
	}
	public void HideProp()
	{
		m_mask.gameObject.SetActive(false);
		m_goldNum.gameObject.SetActive(false);
		m_propIcon.gameObject.SetActive(false);
		m_goldIcon.gameObject.SetActive(false);
		m_pokerImg.sprite = ResourceManager.Instance.GetAsset<Sprite>(ImgName + color.ToString() + "1");

	}
	/// <summary>
	/// Makes the card clickable and shows its price. Cards with ID 0 to 2, the first row, show a
	/// translated text instead of the number.
	/// </summary>
	public void HandlerLuckStateItem()
	{
		GetComponent<Image>().raycastTarget = true;
		m_goldNum.text = LuckyDrawPrice.ToString();
		if (ID==0||ID==1||ID==2)
		{
			m_goldNum.text = Language.Trans("##10679");
		}
		m_goldIcon.gameObject.SetActive(true);
		m_mask.gameObject.SetActive(true);
		m_goldNum.gameObject.SetActive(true);
	}

	/// <summary>
	/// When the manager reports broken, a card counts as won if its Prop is non-null; otherwise the
	/// IsOpen flag decides. A card that is not won becomes clickable and face-down with its price
	/// shown.
	/// </summary>
	public void HandlerNotDataItem()
	{
		if (GamblingManager.Instance.GetIsBroken())
		{
			if (gamblingPrizeData.Prop!= null)
			{
				m_propIcon.gameObject.SetActive(true);
				m_mask.gameObject.SetActive(true);
			}
			else
			{
				GetComponent<Image>().raycastTarget = true;
				m_propIcon.gameObject.SetActive(false);
				m_goldIcon.gameObject.SetActive(true);
				m_mask.gameObject.SetActive(true);
				m_pokerImg.sprite = ResourceManager.Instance.GetAsset<Sprite>(ImgName + color.ToString() + "1");
				m_goldNum.text = LuckyDrawPrice.ToString();
			}	
		}
		else
		{
			if (gamblingPrizeData.IsOpen)
			{
				m_propIcon.gameObject.SetActive(true);
				m_mask.gameObject.SetActive(true);
			}
			else
			{
				GetComponent<Image>().raycastTarget = true;
				m_propIcon.gameObject.SetActive(false);
				m_goldIcon.gameObject.SetActive(true);
				m_mask.gameObject.SetActive(true);
				m_pokerImg.sprite = ResourceManager.Instance.GetAsset<Sprite>(ImgName + color.ToString() + "1");
				m_goldNum.text = LuckyDrawPrice.ToString();
			}
	}
		}

	/// <summary>
	/// state is only ever 0 here, so this picks the "0" sprite for the card's color.
	/// </summary>
	void UpdateInfo()
	{
		m_pokerImg.sprite = ResourceManager.Instance.GetAsset<Sprite>(ImgName + color.ToString() + state.ToString());
		m_propIcon.Prop = gamblingPrizeData.Prop;
		m_goldNum.text = "×" + gamblingPrizeData.Value;
	}
	/// <summary>
	/// Only unopened prizes get the m_getImage marker and are dimmed to RGB 200 at full alpha.
	/// </summary>
	public void SetGray()
	{
		if(!gamblingPrizeData.IsOpen)
		{
			m_getImage.gameObject.SetActive(true);
			m_pokerImg.GetComponent<UIImage>().color = new Color32(200, 200, 200, 255);
		}
			
	}
	public void HandlerInit()
	{
		if (ID == 0 || ID == 1 || ID == 2)
		{
			m_mask.gameObject.SetActive(true);
			m_goldNum.text = Language.Trans("##10679");
		}
	}

	public byte GetIndex()
	{
		return index;
	}

	public void SetProp(Prop p)
	{
		m_propIcon.Prop = p;
	}

	public byte GetPokerID()
	{
		return ID;
	}

	public void SetPokerStatus(bool b)
	{
		isOpen = b;
	}

	/// <summary>
	/// Open status comes from the gold icon's visibility, not from isOpen. A card counts as open
	/// once its price icon is hidden, as HandlerNetWorkCmd does on reveal.
	/// </summary>
	public bool GetPokerStatus()
	{
		return !m_goldIcon.gameObject.activeSelf;
	}

	public int GetPrice()
	{
		return LuckyDrawPrice;
	}

	public void SetPrice(ushort price)
	{
		LuckyDrawPrice = price;
		m_goldNum.text = LuckyDrawPrice.ToString();
	}

	public void CloseTouch()
	{
		GetComponent<Image>().raycastTarget = false;
	}

	/// <summary>
	/// The parent gets worldPositionStays false, so the card keeps the prefab's local layout.
	/// GamblingPrizeData is assigned last because its setter draws with color.
	/// </summary>
	public static MysteryPokerItem Create(Component transform, byte index, byte ID, byte colorID, ushort LuckyDrawPrice,GamblingPrizeData GamblingPrizeData)
	{
		GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Gambling/MysteryPokerItem.prefab");
		MysteryPokerItem item = go.GetComponent<MysteryPokerItem>();
		item.transform.SetParent(transform.transform,false);
		item.index = index;
		item.ID = ID;
		item.color = colorID;
		item.LuckyDrawPrice = LuckyDrawPrice;
		item.GamblingPrizeData = GamblingPrizeData;
		return item;
	}

	/// <summary>
	/// Only RqtGuessBox responses are handled, and only cards flagged by SetPokerStatus(true)
	/// reveal themselves. The revealed card is then announced through "UpdatePoker".
	/// </summary>
	public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
	{
		if(requester is RqtGuessBox)
		{
			if (isOpen)
			{
				m_propIcon.gameObject.SetActive(true);
				m_goldNum.text = "×" + gamblingPrizeData.Value;
				m_goldIcon.gameObject.SetActive(false);
				m_pokerImg.sprite = ResourceManager.Instance.GetAsset<Sprite>(ImgName + color.ToString() + "0");
				CMDCenter.DispatchCmd("UpdatePoker", this);
			}
		}
	}
}


public class MysteryPokerPreviewWindow : UIWindow
{
	#region UI内容
	[SerializeField]
	protected Button m_back = null;
	[SerializeField]
	protected Text m_goldCoin = null;
	[SerializeField]
	protected Text m_gamblingCoin = null;
	[SerializeField]
	protected Component m_pokerGroupI;
	[SerializeField]
	protected Component m_pokerGroupII;
	[SerializeField]
	protected Component m_pokerGroupIII;
	[SerializeField]
	protected Component m_pokerGroupIV;
	[SerializeField]
	protected Component m_pokerGroupV;
	#endregion
	/// <summary>
	/// Set in Start and used later by CloseWindow and InitPokerPreview.
	/// </summary>
	GamblingManager gbManager;
	List<GamblingPrizeData> data = new List<GamblingPrizeData>();
	List<GamblingPrizeData> drawData = new List<GamblingPrizeData>();

	protected override void Awake()
	{
		base.Awake();
		backButton.onClick.AddListener(CloseWindow);
		m_back.onClick.AddListener(CloseWindow);
		this.RegistCmd("MysteryPokerPreview");
		this.RegistCmd("PlayerLogin");
	}

	protected override void Start()
	{
		gbManager= GamblingManager.Instance;
	}

	/// <summary>
	/// Closing puts the gambling state back to IN_LUCKDRAW and reopens the main poker window.
	/// </summary>
	void CloseWindow()
	{
		Close();
		gbManager.ChangeGamblingState(GamblingType.IN_LUCKDRAW);
		UIManager.Instance.ShowWindow(WINDOW_DEF.MysteryPokerWindow);
	}

	public void OnClickBet()
	{
		UIManager.Instance.ShowWindow(WINDOW_DEF.QuickBuyBetWindow);
	}

	/// <summary>
	/// Slots with no Prop are filled in order from the manager's prize list, using j as a separate
	/// cursor. For example, if slots 3 and 7 are empty they get entries 0 and 1, each marked not
	/// open. Then 15 cards are created, three per row, with row index and color both equal to the
	/// row number and price 0. All of them are made unclickable and dimmed if unopened. data must
	/// hold at least 15 entries.
	/// </summary>
	void InitPokerPreview()
	{
		ClearAllView();
		m_gamblingCoin.text = gbManager.GetGamblingInfo().GamblingCion.ToString(); 
		m_goldCoin.text = Player.Instance.Gold.ToString();
		int j = 0;
		for (byte i = 0; i < data.Count; i++)
		{
			if(data[i].Prop == null)
			{
				data[i] = gbManager.GetPrizeListData()[j];
				data[i].SetPirzeOpenData(false);
				j++;
			}
		}

		for (byte i = 0; i <=2 ; i++)
		{
			var m = MysteryPokerItem.Create(m_pokerGroupI, 0, i, 0, 0,data[i]);
			m.CloseTouch();
			m.SetGray();
		}
		for (byte i = 3; i <= 5; i++)
		{
			var m = MysteryPokerItem.Create(m_pokerGroupII, 1, i, 1, 0, data[i]);
			m.CloseTouch();
			m.SetGray();
		}
		for (byte i = 6; i <= 8; i++)
		{
			var m = MysteryPokerItem.Create(m_pokerGroupIII, 2, i, 2, 0, data[i]);
			m.CloseTouch();
			m.SetGray();
		}
		for (byte i = 9; i <= 11; i++)
		{
			var m = MysteryPokerItem.Create(m_pokerGroupIV, 3, i, 3, 0, data[i]);
			m.CloseTouch();
			m.SetGray();
		}
		for (byte i = 12; i < 15; i++)
		{
			var m = MysteryPokerItem.Create(m_pokerGroupV, 4, i, 4, 0, data[i]);
			m.CloseTouch();
			m.SetGray();
		}
	}

	/// <summary>
	/// Runs before each rebuild so new cards are not parented next to old ones.
	/// </summary>
	public void ClearAllView()
	{
		UIUtils.ClearAll(m_pokerGroupI, 0);
		UIUtils.ClearAll(m_pokerGroupII, 0);
		UIUtils.ClearAll(m_pokerGroupIII, 0);
		UIUtils.ClearAll(m_pokerGroupIV, 0);
		UIUtils.ClearAll(m_pokerGroupV, 0);
	}

	/// <summary>
	/// Both registered commands reload the preview list from the manager and rebuild the layout.
	/// </summary>
	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		if (cmd == "MysteryPokerPreview" || cmd == "PlayerLogin")
		{
			data = GamblingManager.Instance.GetGamblingPreviewData().MysteryPokerData;
            InitPokerPreview();
		}
	}


}

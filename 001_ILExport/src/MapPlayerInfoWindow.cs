/*
 * Shows a player's map profile. Awake registers for the Get_Other_PlayerInfo command and Start
 * resolves child widgets and hides the canvas; SetInitParams sends a request for the player id,
 * and when the command arrives HandlerCmd shows the canvas and UpdateInfoByType fills name, power,
 * VIP, legion, country and buff, and sets up the bottom button from legion membership. The legion
 * button sends a second request whose response in HandlerNetWorkCmd swaps this window for a legion
 * prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using UnityEngine.EventSystems;

public class MapPlayerInfoWindow : UIWindow, IPointerClickHandler
{

    #region UI脚本
    [SerializeField]
    private PlayerHeadPhoto head = null;
    /// <summary>
    /// These references are not serialized; Start fills them by child path, so the Content_Bg
    /// hierarchy names must match those paths.
    /// </summary>
    RectTransform content_Bg = null;
    RectTransform top_Panel = null;
    RectTransform scroll_content = null;
    [SerializeField]
    protected GameObject panel = null;
    [SerializeField]
    protected GameObject myInfoPanel = null;
    [SerializeField]
    protected Text cityDefense = null;
    [SerializeField]
    protected ProgressBar bar = null;
    [SerializeField]
    protected Button helpBtn = null;
    private UIText power_Txt = null;
    private UIText name_Txt = null;
    private UIText team_Txt = null;
    private UIButton copy_Btn = null;
    private UIButton top_Btn_I = null;
    private UIButton top_Btn_II = null;
    private UIButton top_Btn_III = null;
    [SerializeField]
    protected Image _area = null;
    [SerializeField]
    private BMPFont_S vip_Txt = null;
    [SerializeField]
    private UIImage buffIcon = null;
    #endregion

    /// <summary>
    /// Null until the player info command arrives in HandlerCmd.
    /// </summary>
    private OtherPlayerInfo playerInfo = null;
    private City city = null;

    [SerializeField]
    private UIButton copyBtn = null;

	[SerializeField]
	private CanvasGroup canvas;

    protected override void Awake()
    {
        base.Awake();
       
        helpBtn.onClick.AddListener(OnClickHelpBtn);
        copyBtn.onClick.AddListener(OnClickCopy);
        // Subscribes this window to the player info command so HandlerCmd receives the reply to
        // the request sent from SetInitParams.
        this.RegistCmd(CMDDef.Get_Other_PlayerInfo, false, CmdPriority.Normal);
    }

    private void OnClickHelpBtn()
    {
        // The barracks window opens with argument 2 only when the JunYing building is open;
        // otherwise a tip is shown.
        if (city.GetFuncBuilding((ushort)(BuildingType.JunYing)).IsOpen())
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.BarracksWindow, 2, false);
        }
        else
        {  //未开放城墙
            TipsCoontrol.Show(Language.Trans("##10649"));
        }
    }

    private void InitByMyInfo()
    {
        (panel.transform as RectTransform).anchoredPosition = new Vector2(9, 466);
        myInfoPanel.SetActive(true);
        if (city.GetFuncBuilding((ushort)(BuildingType.JunYing)).IsOpen())
        {
            CityWall wall = Player.Instance.Wall;
            cityDefense.text = Language.Trans("##1546", wall.WallValue, wall.MaxWallValue);
            // The cast to float keeps the ratio fractional: wall 300 of 1200 gives 0.25, whereas
            // integer division would give 0.
            bar.Percent = wall.WallValue / (float)wall.MaxWallValue;
        }
        else
        {
            bar.Percent = 0;
            cityDefense.text = "0/0";
        }
    }

    protected override void Start()
    {
        backButton.onClick.AddListener(Close);
        content_Bg = transform.Find("Content_Bg") as RectTransform;
        top_Panel = content_Bg.Find("Top_Panel") as RectTransform;
        power_Txt = top_Panel.Find("Power_Txt").GetComponent<UIText>();
        name_Txt = top_Panel.Find("Name_Txt").GetComponent<UIText>();
        team_Txt = top_Panel.Find("Team_Txt").GetComponent<UIText>();
        copy_Btn = top_Panel.Find("Copy_Btn").GetComponent<UIButton>();
        top_Btn_I = top_Panel.Find("Top_Btn_I").GetComponent<UIButton>();
        top_Btn_II = top_Panel.Find("Top_Btn_II").GetComponent<UIButton>();
        top_Btn_III = top_Panel.Find("Top_Btn_III").GetComponent<UIButton>();
        scroll_content = content_Bg.Find("Bottom_ScrollView").Find("Viewport").Find("Content") as RectTransform;
        top_Btn_I.transform.Find("Btn_Txt").GetComponent<UIText>().text = Language.Trans("##10104");
        top_Btn_I.onClick.AddListener(OnClickHandlerPlayer);
        top_Btn_II.onClick.AddListener(OnClickLegion);

		// Starts fully transparent so the unfilled widgets stay hidden until HandlerCmd sets alpha
		// back to 1.
		canvas.alpha = 0;
    }
    #region Handler
    //根据类型更新信息
    private void UpdateInfoByType()
    {
		// Relies on Start having resolved the top buttons and scroll content; the local player's
		// city is cached here for InitByMyInfo and the help button.
		city = Player.Instance.City;
        //自己
        if (playerInfo.ID == Player.Instance.UserID)
        {
            // When the profile is one's own, all three action buttons are hidden and the wall
            // defense section is filled instead.
            top_Btn_I.gameObject.SetActive(false);
            top_Btn_II.gameObject.SetActive(false);
            top_Btn_III.gameObject.SetActive(false);
            InitByMyInfo();
        }

        // One title row is instantiated and appended to the scroll content on each info update.
        var item = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Map/MapPlayerInfoTitle.prefab", null, false).transform as RectTransform;
        item.SetParent(scroll_content, false);

        HandlerSpecialBtn();

        head.SetData(playerInfo.HeroHead, playerInfo.ID);
        name_Txt.text = playerInfo.PlayerName;
        power_Txt.text = Number2StringUtils.NumberFormatByChar(playerInfo.Prosperity);
        vip_Txt.Text = playerInfo.VipGrade.ToString();
        if (playerInfo.LegionId == 0)
        {
            team_Txt.text = Language.Trans("##10101");
        }
        else
        {
            team_Txt.text = Language.Trans("##10592", playerInfo.LegionNick, playerInfo.LegionName);
        }
        // Area 0 falls back to country config 1; if no config is found the area image keeps its
        // current sprite.
        Country country = BaseConfig<Country, CountryFactory>.GetConfig(playerInfo.Area == 0 ? (ushort)1 : playerInfo.Area);
        if (country != null)
        {
            _area.sprite = ResourceManager.Instance.GetAsset<Sprite>(country.Icon);
        }
        // A nonzero BuffSid shows the buff icon at its sprite's native size; otherwise the icon's
        // active state is left as it is.
        if (playerInfo.BuffSid != 0)
        {
            buffIcon.sprite = playerInfo.GetBuffIcon();
            buffIcon.SetNativeSize();
            buffIcon.gameObject.SetActive(true);
        }
    }
    //根据联盟情况初始化底部按钮
    private void HandlerSpecialBtn()
    {
        //自己有联盟
        if (Player.Instance.LegionMgr.Self != null)
        {
            //玩家在联盟中
            if (playerInfo.LegionId == Player.Instance.LegionMgr.Self.Id)
            {
                top_Btn_III.transform.Find("Btn_Txt").GetComponent<UIText>().text = Language.Trans("##10106");
                top_Btn_III.onClick.AddListener(OnClickTransport);
            }
            else //玩家不在联盟
            {
                // Outside the local player's legion, or when the local player has none, the button
                // is grayed, its image stops receiving raycasts and its click opens the espionage
                // item purchase.
                top_Btn_III.GetComponent<UIImage>().raycastTarget = false;
                top_Btn_III.SetGray(true);
                top_Btn_III.transform.Find("Btn_Txt").GetComponent<UIText>().text = Language.Trans("##10105");
                top_Btn_III.onClick.AddListener(OnClickUseEspionageProp);
            }
        }
        else //自己没联盟
        {
            top_Btn_III.GetComponent<UIImage>().raycastTarget = false;
            top_Btn_III.SetGray(true);
            top_Btn_III.transform.Find("Btn_Txt").GetComponent<UIText>().text = Language.Trans("##10105");
            top_Btn_III.onClick.AddListener(OnClickUseEspionageProp);
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
       
        // args must hold at least one element; a non-null first element is unboxed as the int
        // player id and a request for that player's info is sent.
        if (args[0] != null)
        {
            new RqtGetOtherPlayerInfo((int)args[0]).Exec();
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
       
        if (cmd == CMDDef.Get_Other_PlayerInfo)
        {
			canvas.alpha = 1;
            playerInfo = args[0] as OtherPlayerInfo;
            UpdateInfoByType();
        }
    }

    private void OnClickHandlerPlayer()
    {
        if (playerInfo != null)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.PrivateSocialWindow, 1, playerInfo);
            Close();
        }
    }
    /// <summary>
    /// 查看联盟信息
    /// </summary>
    private void OnClickLegion()
    {
        // LegionId 0 means the player has no legion, so a tip is shown instead of sending a
        // request.
        if (playerInfo.LegionId == 0)
        {
            TipsCoontrol.Show(Language.Trans("##10103"));
        }
        else
        {
            new RqtGetLegion(playerInfo.LegionId).Exec();

        }
    }
    /// <summary>
    /// 间谍
    /// </summary>
    private void OnClickUseEspionageProp()
    {
        ushort kind = 5703;
        UIManager.Instance.ShowWindow(WINDOW_DEF.GoodsQuickBuyWindow, kind);
    }
    /// <summary>
    /// 运输
    /// </summary>
    private void OnClickTransport()
    {
        // Transport to one's own id is refused with a fixed tip.
        if (playerInfo.ID != Player.Instance.UserID)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.TransportAidWindow, playerInfo.ID);
        }
        else
        {
            TipsCoontrol.Show("不能给自己运输");
        }
    }
    private void OnClickCopy()
    {
        // Windows editor and player copy through a TextEditor, which writes to the system
        // clipboard; other platforms use PasteboardUtils. Either way the copied tip follows.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            TextEditor te = new TextEditor();
            te.text = playerInfo.PlayerName;
            te.OnFocus();
            te.Copy();
        }
        else
            PasteboardUtils.Copy(playerInfo.PlayerName);
            
        TipsCoontrol.Show(Language.Trans("##PlayerInfo_CopiedNameTip"));
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
       
        if (requester is RqtGetLegion)
        {
            var legion = (requester as RqtGetLegion).LegionData;
            // The legion reply is acted on only if it matches the shown player's legion, so an
            // unrelated legion response leaves this window open.
            if (legion != null && playerInfo != null && legion.Id == playerInfo.LegionId)
            {
                //先关闭玩家信息窗口
                Close();
                //再显示联盟信息窗口
                LegionInfoPrompt.Show(legion);
            }
        }
    }
    #endregion

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only a click landing on the window's own object, not on a child, closes it.
        if (eventData.pointerEnter == gameObject)
        {
            Close();
        }
    }
}

/*
 * Shows a small world map. After the map atlas is preloaded, it places clickable signs for the
 * configured special positions, the player, the legion hall and a location passed in when the
 * window opens. A legion header sign is added when a command arrives. GetPanelPosition scales a
 * 600-unit map square to the content panel's size, and GetGamePosition reverses that scaling for
 * taps on the map. Clicking a sign or the map enters the map at that point and closes the window.
 * Init reads locationPs, which stays (0,0) unless SetInitParams has run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core;

public class MapSmallMapWindow : UIWindow
{
    [SerializeField] private RectTransform scroll_content = null;
    [SerializeField] private RectTransform content_panel = null;
    [SerializeField] private UIImage map_Bg = null;
    [SerializeField] private UIScrollRect scrollRect = null;
    private MapSmallMapRegionPanel regionPanel = null;

    private Camera uiCamera = null;

    private List<MapSpecialPositionModel> dataList;
    private const ushort langren = 12;
    private const ushort nvwu = 13;
    private const ushort xixuegui = 14;
    private const string Load_URL = "Atlas/SmallMap/SmallMapAtlas.png";
    private Vector2Int locationPs;

    #region 生命周期
    protected override void Awake()
    {
        base.Awake();
        dataList = new List<MapSpecialPositionModel>();
        backButton.onClick.AddListener(Close);
        // This camera converts the mouse position to world space in ContentOnClick.
        uiCamera = GameObject.Find("UIRootCamera").GetComponent<Camera>();

        // Registering the command lets HandlerCmd receive the legion header position.
        this.RegistCmd("Legion_GetHeaderPosition");
    }

    protected override void Start()
    {
        LoadResources();
    }

    void LoadResources()
    {
        // Init runs only inside the preload callback, so no sign is created until the atlas has
        // loaded.
        ResourceManager.Instance.PreloadFile(Load_URL, (url) =>
        {
            Init();
        }, true);
    }

    void Init()
    {
        LoadSpecial();
        LoadLeague();
        //地图传送全挡用玩家位置
        string type = MapSpecialTypeModel.CreateEntity(1).TypeIcon;
        CreateSign(Player.Instance.WorldX, Player.Instance.WorldY, type);
        LoadLocation(locationPs);
    }

    void DestroyResources()
    {
        ResourceManager.Instance.UnloadFile(Load_URL);
    }
    #endregion

    #region 界面加载
    void LoadSpecial()
    {
        var configs = MapSpecialPositionModel.GetConfigs();

        foreach (var item in configs.Values)
        {
            var type = MapSpecialTypeModel.CreateEntity(item.SpecialTypeSid);
            float x = item.X;
            float y = item.Y;
            // Types 5 and 9 move by half a unit on both axes before scaling, so (10, 20) becomes
            // (10.5, 20.5).
            if (item.Type == 5 || item.Type == 9)
            {
                x += 0.5f;
                y += 0.5f;
            }
            CreateSign(x, y, type.TypeIcon);
        }
    }

    public override void SetInitParams(params object[] args)
    {
        // args[0] must be a boxed Vector2Int, otherwise the unboxing cast throws.
        locationPs = (Vector2Int)args[0];
    }

    void LoadLeague()
    {
        if (Player.Instance.IsInLegion())
        {
            var type = MapSpecialTypeModel.CreateEntity(3).TypeIcon;
            CreateSign(Player.Instance.LegionMgr.Self.HallX, Player.Instance.LegionMgr.Self.HallY, type);
        }
    }

    void LoadLocation(Vector2Int postion)
    {
        var type = MapSpecialTypeModel.CreateEntity(2).TypeIcon;
        CreateSign(postion.x, postion.y, type);
    }

    void CreateSign(float x, float y, string typeIcon)
    {
        var panelPosition = GetPanelPosition(new Vector2(x, y));
        var sign = MapSmallSign.Create(typeIcon, x, y);
        // Passing false keeps the sign's local values, so the anchoredPosition set next is
        // relative to content_panel.
        sign.transform.SetParent(content_panel  , false);
        (sign.transform as RectTransform).anchoredPosition = new Vector2(panelPosition.x, panelPosition.y);
        // Each listener captures its own sign, so a click enters the map at that sign's X and Y.
        sign.GetComponent<UIButton>().onClick.AddListener(() =>
        {
            SignOnClick(sign);
        });
    }

    void SignOnClick(MapSmallSign sign)
    {
        MapManager.Instance.EnterMap(new Vector2(sign.X, sign.Y), false);
        Close();
    }
    #endregion

    /// <summary>
    /// 这个是点击地图传送
    /// </summary>
    public void ContentOnClick()
    {
        Vector3 ss = uiCamera.ScreenToWorldPoint(Input.mousePosition);
        // The world point is converted into content_panel's local space, so the coordinates are
        // measured from the panel's pivot.
        var sss = content_panel.InverseTransformPoint(ss);

        var gameP = this.GetGamePosition(new Vector2(sss.x, sss.y));
        Debug.LogFormat("x:{0} y:{1}", sss.x, sss.y);
        Debug.LogFormat("gx:{0} gy:{1}", gameP.x, gameP.y);

        MapManager.Instance.EnterMap(gameP.x, gameP.y, false);
        Close();
    }

    public Vector2Int GetGamePosition(Vector2 position)
    {
        Vector2 sizeDelta = content_panel.sizeDelta;

        float rateX = position.x / sizeDelta.x;
        float rateY = position.y / sizeDelta.y;

        Vector2Int gamePosition = Vector2Int.zero;
        // With a panel 1200 wide, a local x of 300 gives a rate of 0.25 and a game x of 150. Local
        // positions left of the pivot give negative coordinates.
        gamePosition.x = Mathf.FloorToInt(600f * rateX);
        gamePosition.y = Mathf.FloorToInt(600f * rateY);

        return gamePosition;
    }

    public Vector2 GetPanelPosition(Vector2 position)
    {
        float rateX = position.x / 600;
        float rateY = position.y / 600;
        Vector2 panelPosition = Vector2.zero;
        Vector2 sizeDelta = content_panel.sizeDelta;
        // The reverse mapping: game x 150 on a panel 1200 wide gives 300, floored to whole units.
        panelPosition.x = Mathf.FloorToInt(sizeDelta.x * rateX);
        panelPosition.y = Mathf.FloorToInt(sizeDelta.y * rateY);
        return panelPosition;
    }

    public void DetailsOnClick()
    {
        MapSmallMapDetailsWindow.Show(transform);
    }

    public void RegionOnClick()
    {
        // The panel is created only once, under the scroll content, and later clicks just toggle
        // it.
        if (regionPanel == null)
        {
            regionPanel = MapSmallMapRegionPanel.Create();
            regionPanel.transform.SetParent(scroll_content, false);
        }

        regionPanel.ChangeActive();
        if (regionPanel.IsShow)
        {
            // The content slides to x = -340 over 0.3 s only when the panel shows. Hiding the
            // panel leaves the scroll position unchanged.
            scrollRect.content.DOAnchorPos(new Vector2(-340, 0), 0.3f);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Legion_GetHeaderPosition")
        {
            // args[0] must be a boxed Vector2Int. The header sign uses icon type 4.
            Vector2Int position = (Vector2Int)args[0];
            var type = MapSpecialTypeModel.CreateEntity(4).TypeIcon;
            CreateSign(position.x, position.y, type);
        }
    }


    protected override void OnDestroy()
    {
        // This unloads the atlas that LoadResources preloaded.
        DestroyResources();
        base.OnDestroy();
    }
}

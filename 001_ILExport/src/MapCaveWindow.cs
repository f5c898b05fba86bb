/*
 * Shows details of a special map cave. SetInitParams takes a MapDataSpecial, loads the cave config
 * by its TargetId and looks up the player's march at the same tile; Init then fills in the rewards
 * and banner and picks a footer state. With a march present, the footer shows a garrison countdown
 * that HandlerCmd refreshes on each ServerTime command until it reaches zero. Without one, it
 * shows a prompt and the go button, worded by whether the cave is already attack-held.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Core;


public class MapCaveWindow : UIWindow
{
    #region 成员变量

    /// <summary>
    /// 开关
    /// </summary>
    [SerializeField]
    protected UIButton Btn_cue = null;

    [SerializeField]
    protected Image CaveIcon = null;

    /// <summary>
    /// 描述
    /// </summary>
    [SerializeField]
    protected Text Describe = null;

    /// <summary>
    /// 组队
    /// </summary>
    [SerializeField]
    protected Text GroupTile = null;

    /// <summary>
    /// 前往
    /// </summary>
    [SerializeField]
    protected UIButton Btn_Reset = null;

    /// <summary>
    /// 探索次数提示
    /// </summary>
    [SerializeField]
    [Header("探索次数提示")]
    protected Text Txt_ResetTime = null;

    /// <summary>
    /// 驻守时间
    /// </summary>
    [SerializeField]
    [Header("驻守时间")]
    protected Text Txt_GarrisonTime = null;

    /// <summary>
    /// 驻守时间条
    /// </summary>
    [SerializeField]
    protected ProgressBar TimeBar = null;

    [SerializeField]
    protected Image DescribeBg = null;

    /// <summary>
    /// Config entry for the cave, created from the tile's TargetId. Init and OnClickCue read it, so
    /// SetInitParams must run before either.
    /// </summary>
    MapCave cave = null;

    [SerializeField]
    private ScrollRect scrollView = null;

    /// <summary>
    /// The player's march at the cave's coordinates, or null when there is none. When it is
    /// non-null, Init and each ServerTime tick show the garrison timer.
    /// </summary>
    PlayerRouteDataBase routeData = null;

    MapDataSpecial mapData = null;
    #endregion

    #region 成员方法
    protected override void Awake()
    {
        this.RegistCmd("PlayerLogin");
        this.RegistCmd("ServerTime");
    }

    protected override void Start()
    {
        titleText.text = Core.Language.Trans("##10074");
        (Btn_Reset.transform.Find("Text")).GetComponent<Text>().text = Core.Language.Trans("##10061");
        GroupTile.text = Core.Language.Trans("##10076");


        backButton.onClick.AddListener(Close);
        //提示
        Btn_cue.onClick.AddListener(OnClickCue);

        // The go button is wired to Close, so pressing it dismisses the window.
        Btn_Reset.onClick.AddListener(Close);
    }

    public override void SetInitParams(params object[] args)
    {

        mapData = args[0] as MapDataSpecial;


        cave = BaseConfig<MapCave, MapCaveFactory>.CreateEntity((ushort)mapData.TargetId);

        routeData = Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH).GetMarchByPosition(mapData.X, mapData.Y);

        Init();
    }

    /// <summary>
    /// 浮动奖励
    /// </summary>
    /// <param name="data"></param>
    public void ShowReward(AwardData data)
    {
        var awards = data.GetAllAward();

        foreach (var award in awards)
        {
            // Each award is appended under the scroll content without clearing earlier children.
            var item = MapMiracleRewardItem.Create(award, 2);

            item.transform.SetParent(scrollView.content.transform, false);
        }
    }


    /// <summary>
    /// 显示窗口
    /// </summary>
    private void Init()
    {
        ShowReward(cave.Reward);

        CaveIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(cave.Banner);
        CaveIcon.SetNativeSize();



        // The banner sprite named cave_3 is moved to anchored y 180 after SetNativeSize; other
        // banners keep the prefab's position.
        if (CaveIcon.sprite.name == "cave_3")
        {
            (CaveIcon.transform as RectTransform).anchoredPosition = new Vector2(0f, 180);
        }




        if (routeData != null)
        {
            UpdateGarrisonTime();
        }
        else
        {

            // When the cave is not attack-held, the plain prompt and go button are shown and the
            // bar's parent is hidden. When it is held, the bar itself is also hidden and the
            // prompt is formatted with the value 1.
            if (!SingletonBehaviour<MapSpecialManager>.Instance.IsAttackHold(mapData.TargetId))
            {
                Txt_ResetTime.text = Core.Language.Trans("##10082");
                TimeBar.transform.parent.gameObject.SetActive(false);
                Txt_GarrisonTime.gameObject.SetActive(false);
                Txt_ResetTime.gameObject.SetActive(true);
                Btn_Reset.gameObject.SetActive(true);
            }
            else
            {
                TimeBar.gameObject.SetActive(false);
                TimeBar.transform.parent.gameObject.SetActive(false);
                Txt_GarrisonTime.gameObject.SetActive(false);
                Txt_ResetTime.gameObject.SetActive(true);
                Txt_ResetTime.text = Core.Language.Trans("##10081", 1);
                Btn_Reset.gameObject.SetActive(true);
            }

        }

    }

    private void UpdateGarrisonTime()
    {

        // A countdown string of 00:00:00 ends the timer. Unregistering ServerTime stops further
        // refreshes, and the footer switches to the prompt with the go button hidden.
        if (routeData.GetProgressValue().TimeStr == "00:00:00")
        {

            this.UnRegistCmd("ServerTime");

            Txt_GarrisonTime.gameObject.SetActive(false);
            TimeBar.gameObject.SetActive(false);
            Btn_Reset.gameObject.SetActive(false);
            Txt_ResetTime.text = Core.Language.Trans("##10082");
            Txt_ResetTime.gameObject.SetActive(true);
        }
        else
        {

            // Otherwise the remaining time and the bar fraction come from the route's current
            // progress value, with ProgressValue cast to float.
            Txt_GarrisonTime.text = routeData.GetProgressValue().TimeStr;
            TimeBar.Percent = (float)routeData.GetProgressValue().ProgressValue;

        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        // The base handler runs first; only ServerTime is handled here, and only while a march
        // route exists.
        base.HandlerCmd(cmd, args);
        if (cmd == "ServerTime")
        {
            if (routeData != null)
            {
                UpdateGarrisonTime();
            }
        }
    }

    /// <summary>
    /// 显示指示窗口
    /// </summary>
    public void OnClickCue()
    {
        Describe.text = cave.Describe;

        // The description panel is DescribeBg's parent, so toggling it shows or hides the
        // background and text together; OnClickMask hides it again.
        DescribeBg.gameObject.transform.parent.transform.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭指示窗口
    /// </summary>
    public void OnClickMask()
    {
        DescribeBg.gameObject.transform.parent.transform.gameObject.SetActive(false);
    }
    #endregion
}

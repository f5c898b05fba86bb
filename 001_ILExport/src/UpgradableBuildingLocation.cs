/*
 * Base for slots whose building can be built and upgraded. Awake creates the build progress bar
 * and subscribes to the login, timer and build lifecycle commands. HandlerCmd then routes each
 * command to a handler that a subclass supplies or overrides. Subclasses implement UpdateState,
 * HandleBuildStart and HandleBuildComplate, and call the three Update helpers to show or hide the
 * progress bar, the free-speed bubble and the upgradable icon. The bubble and the icon are created
 * on demand from named assets and destroyed when no longer wanted, so a null field means that
 * widget is not shown.
 */
using UnityEngine;
using Core;

/// <summary>
/// 可升级功能建筑升级的位置
/// </summary>
public abstract class UpgradableBuildingLocation : BuildingLocation
{
    //***可升级标志***
    [Header("可升级标志的位置")]
    [SerializeField]
    protected Vector2 _upgradableIconAnchoredPosition = Vector2.zero;

    //***Prefab模板***
    [SerializeField]
    [Header("Prefab模板-建造信息条")]
    protected BuildingBuildProgressBar _buildProgressBarTemplate;

    //***UI引用***
    //建造信息进度条
    protected BuildingBuildProgressBar _uiBuildProgressBar;
    //加速泡泡框
    protected BuildingFreeSpeedBubble _uiBuildFreeBubble;
    //可升级标志面板
    protected BuildingUpgradableIcon _uiUpgradableIcon;

    protected override void Awake()
    {
        base.Awake();

        // The progress bar is created once here and later only switched on or off. Its anchored
        // position comes from an inherited field.
        _uiBuildProgressBar = Instantiate(_buildProgressBarTemplate, transform, false);
        _uiBuildProgressBar.GetComponent<RectTransform>().anchoredPosition = _pregressBarAnchoredPosition;

        // These are the six names HandlerCmd dispatches on. A new command needs both a
        // registration here and a branch there.
        this.RegistCmd("PlayerLogin");
        this.RegistCmd("ServerTime");
        this.RegistCmd("Building_BuildStart");
        this.RegistCmd("Building_BuildComplete");
        this.RegistCmd("Building_BuildCompleteByCoin");
        this.RegistCmd("Building_BuildCancel");
    }

    protected override void Start()
    {
        base.Start();

        // Runs after Awake, so the progress bar already exists when the subclass draws its first
        // state.
        UpdateState();
    }

    /// <summary>
    /// 更新本地状态
    /// </summary>
    protected abstract void UpdateState();
    /// <summary>
    /// 更新建造进度条
    /// </summary>
    protected virtual void UpdateBuildProgress(BuildingBuildInfo buildInfo)
    {
        if (buildInfo != null)
        {
            _uiBuildProgressBar.gameObject.SetActive(true);
            // Passing the ID lets the bar look up the remaining time by itself on each ServerTime
            // tick. This class never pushes time values to it.
            _uiBuildProgressBar.BuidlingID = buildInfo.BuildingId;
        }
        else
        {
            _uiBuildProgressBar.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 更新建造加速泡泡
    /// </summary>
    protected virtual void UpdateBuildFreeBubble(BuildingBuildInfo buildInfo)
    {
        // The bubble shows while a build is running and its remaining time is at most the player's
        // free build time. For example, 240 remaining against a free time of 300 shows it, and 301
        // hides it. Because the test is written as not-greater-than, equal values also show it.
        if (buildInfo != null && !(buildInfo.GetRemainingtime() > Player.Instance.GetFreeBuildTime()))
        {
            // Once created, the bubble keeps the BuildInfo it was given first. Later calls do not
            // replace that record while the bubble exists.
            if (_uiBuildFreeBubble == null)
            {
                var temp = ResourceManager.Instance.GetAsset<GameObject>("BuildFreeSpeedBubble");

                _uiBuildFreeBubble = Instantiate(temp, transform, false).GetComponent<BuildingFreeSpeedBubble>();
                _uiBuildFreeBubble.GetComponent<RectTransform>().anchoredPosition = _bubbleAnchoredPosition;
                _uiBuildFreeBubble.BuildInfo = buildInfo;
            }
        }
        else
        {
            if (_uiBuildFreeBubble != null)
            {
                Destroy(_uiBuildFreeBubble.gameObject);
                _uiBuildFreeBubble = null;
            }
        }
    }
    /// <summary>
    /// 更新可升级图标
    /// </summary>
    protected virtual void UpdateUpgradableIcon(Building building)
    {
        // The icon needs all of these: a building exists, it is below max level, the build queue
        // is not full, no build is running for it, its conditions are satisfied, and its level is
        // not 0. Unbuilt slots therefore never get the icon.
        if (building != null
            && !building.IsMax()
            && !Player.Instance.City.buildInfoMgr.IsFull()
            && Player.Instance.City.buildInfoMgr.GetByBuildingId(building.Id) == null
            && building.GetCondittion().IsSatisfy()
            && building.Level != 0)
        {
            if (_uiUpgradableIcon == null)
            {
                var temp = ResourceManager.Instance.GetAsset<GameObject>("BuildingUpgradableIcon");

                _uiUpgradableIcon = Instantiate(temp, transform, false).GetComponent<BuildingUpgradableIcon>();
                _uiUpgradableIcon.GetComponent<RectTransform>().anchoredPosition = _upgradableIconAnchoredPosition;
            }
        }
        else
        {
            if (_uiUpgradableIcon != null)
            {
                Destroy(_uiUpgradableIcon.gameObject);
                _uiUpgradableIcon = null;
            }
        }
    }
    /// <summary>
    /// 处理每秒定时器
    /// </summary>
    protected virtual void HandleTimer()
    {
    }
    /// <summary>
    /// 处理建造开始
    /// </summary>
    protected abstract void HandleBuildStart(BuildingBuildInfo buildInfo);
    /// <summary>
    /// 处理建造完成
    /// </summary>
    protected abstract void HandleBuildComplate(BuildingBuildInfo buildInfo);

    public override void HandlerCmd(string cmd, params object[] args)
    {
        // Base handling runs first for every command, before the branches below.
        base.HandlerCmd(cmd, args);
        if (cmd == "ServerTime")
        {
            HandleTimer();
        }
        else if (cmd == "PlayerLogin")
        {
            UpdateState();
        }
        else if (cmd == "Building_BuildStart")
        {
            // args[0] is cast with as, so an argument of another type reaches the handler as null.
            HandleBuildStart(args[0] as BuildingBuildInfo);
        }
        else if (cmd == "Building_BuildComplete")
        {
            HandleBuildComplate(args[0] as BuildingBuildInfo);
        }
        else if (cmd == "Building_BuildCompleteByCoin")
        {
            // A completion paid with coins takes the same path as a normal completion.
            HandleBuildComplate(args[0] as BuildingBuildInfo);
        }
        else if (cmd == "Building_BuildCancel")
        {
            // Cancel has no handler of its own. A full UpdateState redraws the slot from current
            // city data.
            UpdateState();
        }
    }
}

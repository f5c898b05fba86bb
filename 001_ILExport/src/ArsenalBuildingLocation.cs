/*
 * Shows the arsenal in the main scene and keeps a pooled research info bar above it while any
 * technology is upgrading. Tech begin and complete commands (registered in Awake), the timer and
 * build completion all lead to UpdateProgressBars. That method picks whether the build progress
 * bar or the tech bar is visible, and alternates them by server time when both apply. A click only
 * requests camera focus; the window opens when focus completes for this building type, and the
 * scene is restored when that window closes.
 */
using Core;
using UnityEngine;

/// <summary>
/// 兵工厂。
/// </summary>
public class ArsenalBuildingLocation : UpgradableFunctionBuildingLocation
{
    /// <summary>
    /// 默认打开兵工厂界面页。
    /// </summary>
    public const ArsenalWindow.PageIndex DefaultPage = ArsenalWindow.PageIndex.Tech_Development;

    #region prefab模板URL

    /// <summary>科技升级信息条。</summary>
    [Header("Prefab模板URL-科技升级信息")]
    [SerializeField]
    protected string _techUpgradeInfoBarTemplateURL = "UPrefabs/MainScene/Buildings/BingGongChang/TechUpgradeInfoBar.prefab";

    #endregion

    #region UI元素

    /// <summary>科技升级信息条。</summary>
    protected TechUpgradeInfoBar _uiTechUpgradeInfoBar;

    #endregion

    /// <summary>
    /// 打开城市窗口。
    /// </summary>
    public override void OpenWindow()
    {
        // Runs the inherited open first, then shows the arsenal window on its default page and
        // focuses the camera.
        base.OpenWindow();
        OpenWindow(DefaultPage);
    }

    /// <summary>
    /// 打开城市窗口并跳转到指定窗口页签。
    /// </summary>
    public void OpenWindow(ArsenalWindow.PageIndex page)
    {
        //清除焦点类指示。
        Core.CMDCenter.DispatchCmd(CMDDef.MainScene_HintFoucsBuilding);
        //打开窗口。
        UIManager.Instance.ShowWindow(WINDOW_DEF.ArsenalWindow, (int)page);
        //场景视角平移到目标建筑。
        BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
        // The offset is passed negated here, while the artillery and cavalry locations pass it
        // unchanged.
        Core.CMDCenter.DispatchCmd(CMDDef.MainScene_FoucsBuilding, new BuildingFoucsMask.FoucsArgment(this.transform, args.Size, -args.Offset, WINDOW_DEF.ArsenalWindow));
    }

    protected override void Awake()
    {
        base.Awake();
        // Registering both commands is what routes them to HandlerCmd; without it the info bar
        // would not react when research starts or finishes.
        this.RegistCmd(CMDDef.Tecnology_Began);
        this.RegistCmd(CMDDef.Tecnology_Complete);
    }

    protected override void UpdateState()
    {
        base.UpdateState();
        //科技升级状态。
        UpdateTechUpgradeInfonState();
    }


    #region 升级进度显示

    /// <summary>
    /// 更新科技升级信息条的状态。
    /// </summary>
    protected void UpdateTechUpgradeInfonState()
    {
        // Any queued upgrade shows the bar; an empty queue returns it to the pool. The casts
        // assume _uiBuildingAppearance is an ArsenalAppearance.
        if(Player.Instance.TecMgr.UpgradingMgr.GetCount() > 0)
        {
            CreateTreatingInfoBar();
            ((_uiBuildingAppearance as ArsenalAppearance)).IsTeching = true;
        }
        else
        {
            DestroyTreatingInfoBar();
            ((_uiBuildingAppearance as ArsenalAppearance)).IsTeching = false;
        }
        //更新进度条。
        UpdateProgressBars();
    }

    /// <summary>
    /// 创建科技升级信息条。
    /// </summary>
    protected void CreateTreatingInfoBar()
    {
        // A bar is taken from the pool only when none is held, so repeated calls reuse one
        // instance.
        if (_uiTechUpgradeInfoBar == null)
        {
            _uiTechUpgradeInfoBar = GetTechUpgradeInfoBarPool().Get().GetComponent<TechUpgradeInfoBar>();
            // worldPositionStays false keeps the prefab's local layout; the bar then sits at the
            // inherited progress-bar anchor.
            _uiTechUpgradeInfoBar.transform.SetParent(this.transform, false);
            _uiTechUpgradeInfoBar.GetComponent<RectTransform>().anchoredPosition = _pregressBarAnchoredPosition;
            
        }
        _uiTechUpgradeInfoBar.gameObject.SetActive(true);
    }

    /// <summary>
    /// 删除科技升级信息条。
    /// </summary>
    protected void DestroyTreatingInfoBar()
    {
        if (_uiTechUpgradeInfoBar != null)
        {
            GetTechUpgradeInfoBarPool().Put(_uiTechUpgradeInfoBar.gameObject);
            // Clearing the field makes the next CreateTreatingInfoBar fetch a new pooled object.
            _uiTechUpgradeInfoBar = null;
        }
    }

    /// <summary>
    /// 更新进度条。
    /// </summary>
    protected void UpdateProgressBars()
    {
        Player player = Player.Instance;

        // A non-null build info is treated as a running build or upgrade of this building.
        BuildingBuildInfo buildInfo = player.City.BuildInfosMgr.GetByBuildingId(player.City.GetFuncBuilding(this._type).Id);
        int count = Player.Instance.TecMgr.UpgradingMgr.GetCount();
        //兵工厂建造/升级进度
        if (buildInfo != null && count > 0)
        {
            int time = ServerDateSync.Instance.ServerUTC;
            // Splits time into count+1 slots of two ServerUTC steps. With count 2, time % 6 gives
            // 0..5, halved to 0,0,1,1,2,2: slot 0 shows the build bar, slots 1 and 2 show research
            // entries 0 and 1.
            int index = (time % ((count + 1) * 2)) / 2;
            if (index < 1)
            {
                _uiBuildProgressBar?.gameObject.SetActive(true);
                _uiTechUpgradeInfoBar?.gameObject.SetActive(false);
            }
            else
            {
                _uiBuildProgressBar?.gameObject.SetActive(false);
                if (_uiTechUpgradeInfoBar != null)
                {
                    _uiTechUpgradeInfoBar.gameObject.SetActive(true);
                    _uiTechUpgradeInfoBar.ShowIndex = index - 1;
                }
            }
        }
        else
        {
            // With only one of the two present, that bar shows alone; with neither, visibility is
            // left as it is.
            if (buildInfo != null)
            {
                _uiBuildProgressBar?.gameObject.SetActive(true);
                _uiTechUpgradeInfoBar?.gameObject.SetActive(false);
            }
            else if (count > 0)
            {
                _uiBuildProgressBar?.gameObject.SetActive(false);
                if (_uiTechUpgradeInfoBar != null)
                {
                    _uiTechUpgradeInfoBar.gameObject.SetActive(true);
                    int time = ServerDateSync.Instance.ServerUTC;
                    // Cycles over research entries only; with count 3, time % 6 halved gives
                    // ShowIndex 0, 1, 2 in turn.
                    _uiTechUpgradeInfoBar.ShowIndex = (time % (count * 2)) / 2;
                }
            }
        }
    }

    protected override void HandleBuildComplate(BuildingBuildInfo buildInfo)
    {
        base.HandleBuildComplate(buildInfo);
        UpdateProgressBars();
    }

    protected override void HandleTimer()
    {
        base.HandleTimer();
        // Each timer tick re-runs the selection, which is what advances the alternation.
        UpdateProgressBars();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        // Both commands share one refresh because it re-reads the queue count.
        switch (cmd)
        {
            case CMDDef.Tecnology_Began:
                UpdateTechUpgradeInfonState();
                break;
            case CMDDef.Tecnology_Complete:
                UpdateTechUpgradeInfonState();
                break;
        }
    }
    #endregion

    #region 内部方法

    /// <summary>
    /// 返回用于科技升级信息条的对象池，如对象池不存在则自动创建。
    /// </summary>
    protected GameObjectPool GetTechUpgradeInfoBarPool()
    {
        //准备科技升级信息条的GameObjectPool。
        GameObjectPool pool = GameObjectPoolManager.Instance.GetPool(_techUpgradeInfoBarTemplateURL);
        // The pool is keyed by template URL, so locations using the same URL share it; the prefab
        // is loaded synchronously only when the pool is first created.
        if (pool == null)
        {
            pool = GameObjectPoolManager.Instance.CreatePool(_techUpgradeInfoBarTemplateURL, ResourceManager.Instance.LoadSync<GameObject>(_techUpgradeInfoBarTemplateURL));
        }
        return pool;
    }

    #endregion
    #region 建筑事件
    /// <summary>
    /// 点击建筑
    /// </summary>
    public override void OnClick()
    {
        Debug.LogFormat("建筑被点击：{0}", _type.ToString());
        GetComponent<HintEmlent>()?.CloseHint();
        // The window is not opened here; HandleBuildingFoucsComplete opens it after the requested
        // focus finishes.
        if (OpenVerify(true))
        {
            BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
            Core.CMDCenter.DispatchCmd(CMDDef.MainScene_PreOpenBuilding, new BuildingOpenArgment(base._type, 0, base.transform.position,
               args.Size, args.Offset, 0.0005f, 0.25f));

        }
    }

    protected override void HandleBackFromBuildingWindow(UIWindow window)
    {
        // Only returning from the arsenal window restores the scene position and scale.
        if (window.Key.Sid == (ushort)WINDOW_DEF.ArsenalWindow)
        {
            BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
            Core.CMDCenter.DispatchCmd(CMDDef.MainScene_RecoverBuildingState, _type, 0, this.transform.position,
                args.SceneLT, args.SceneScale, 0.001f, 1f);
        }
    }
    protected override void HandleBuildingFoucsComplete(BuildingType buildingType, byte locNumber)
    {
        // Focus completion arrives for any building type, so other types are ignored.
        if (buildingType == this._type)
        {
            OpenWindow();
        }
    }
    #endregion
}

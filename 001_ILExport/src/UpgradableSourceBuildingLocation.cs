/*
 * Slot for the source building at position _locNumber. The slot can be empty, locked by its unlock
 * config, under construction, or built with resources to collect. Besides the base progress bar,
 * bubble and upgradable icon, it manages two more widgets. One is a collect icon created once in
 * Awake. The other is a lock-state panel that is created or destroyed according to the unlock
 * config. Each timer tick refreshes the bubble, the upgradable icon and the collect icon, and the
 * collect icon stays hidden while a bubble exists. Clicks therefore go first to coin acceleration,
 * then to collection, then to the build window. Collection commands play an amount animation for
 * the matching resource type and then redraw the whole slot.
 */
using UnityEngine;
using Core;

public class UpgradableSourceBuildingLocation : UpgradableBuildingLocation
{
    //***Prefab模板***
    [Header("Prefab模板-资源收集图标")]
    [SerializeField]
    protected SourceCollectIcon _sourceCollectIconTemplate;

    //***序号***
    [SerializeField]
    protected byte _locNumber = 0;
    public byte LocNumber
    {
        get { return _locNumber; }
    }

    //***UI引用***
    //收集图标
    protected SourceCollectIcon _uiCollectIcon;
    //锁定状态
    protected SourceBuildingLockState _uiSourceBuildingLockState;

    protected override void Awake()
    {
        base.Awake();

        // The collect icon starts hidden at the bubble's anchor. After each HandleTimer it is
        // never active while a bubble exists, so the two do not overlap.
        _uiCollectIcon = Instantiate(_sourceCollectIconTemplate, transform, false);
        _uiCollectIcon.gameObject.SetActive(false);
        _uiCollectIcon.GetComponent<RectTransform>().anchoredPosition = _bubbleAnchoredPosition;

        this.RegistCmd("Building_SourceCollected");
    }

    protected override void UpdateState()
    {
        var city = Player.Instance.City;
        var building = city.GetSourceBuilding(_locNumber);

        if (building == null)
        {
            // Source slot labels use the slot number plus 100 as their key, so slot 3 uses key
            // 103.
            RmvLabel((byte)(_locNumber + 100));
            (_uiBuildingAppearance as UpgradableSourceBuildingAppearance).SetType(SourceBuildingType.Empty).JumpNotBuilt();
            UpdateBuildProgress(null);
        }
        else
        {
            AddLabel((byte)(_locNumber + 100), building);

            // The building's Sid is cast directly to SourceBuildingType to choose the appearance.
            // A running build record then selects the building look over the built look.
            var buildInfo = city.BuildInfosMgr.GetByBuildingId(building.Id);
            if (buildInfo != null)
            {
                (_uiBuildingAppearance as UpgradableSourceBuildingAppearance).SetType((SourceBuildingType)building.Sid).JumpBuilding();
            }
            else
            {
                (_uiBuildingAppearance as UpgradableSourceBuildingAppearance).SetType((SourceBuildingType)building.Sid).JumpBuilt();
            }
            UpdateBuildProgress(buildInfo);
        }
        // Lock state is refreshed in both branches because it depends only on the unlock config,
        // not on whether a building stands here.
        UpdateLockState();
        // Running HandleTimer here brings the bubble, upgradable icon and collect icon in line
        // with the new state without waiting for the next tick.
        HandleTimer();
    }

    protected void UpdateCollectIconState()
    {
        var building = Player.Instance.City.GetSourceBuilding(_locNumber);
        if (building != null)
        {
            // Resources show the icon only when no free-speed bubble is present. With no building,
            // the icon keeps whatever active state it had.
            if (building.Collectible && _uiBuildFreeBubble == null)
            {
                _uiCollectIcon.gameObject.SetActive(true);
                _uiCollectIcon.BuildingLoc = _locNumber;
            }
            else
            {
                _uiCollectIcon.gameObject.SetActive(false);
            }
        }
    }

    protected void UpdateLockState()
    {
        // GetUnlock returns null when there is no unlock config or its condition is already open.
        // Null therefore means unlocked, and any panel is removed.
        if (GetUnlock() == null)
        {
            if (_uiSourceBuildingLockState != null)
            {
                Destroy(_uiSourceBuildingLockState.gameObject);
                _uiSourceBuildingLockState = null;
            }
        }
        else
        {
            if (_uiSourceBuildingLockState == null)
            {
                var temp = ResourceManager.Instance.GetAsset<GameObject>("SourceBuilding_LockState");

                _uiSourceBuildingLockState = Instantiate(temp, transform, false).GetComponent<SourceBuildingLockState>();
            }
        }
    }

    public override void OnClick()
    {
        Debug.LogFormat("资源位被点击,编号：{0}", _locNumber);
        // A hint shown on this slot is closed before the click is handled.
        GetComponent<HintEmlent>()?.CloseHint();

        var player = Player.Instance;
        var building = player.City.GetSourceBuilding(_locNumber);
        

        if (building == null)
        {
            var unlock = GetUnlock();

            if (unlock == null)
            {
                // An empty, unlocked slot opens the window. The command carries FaMuChang as the
                // type, together with this slot's number, position, focus size and focus offset,
                // and two fixed values.
                OpenWindow();
                var foucus = GetComponent<BuildingFocusArgments>();
                CMDCenter.DispatchCmd("MainScene_PreOpenBuilding", new BuildingOpenArgment(BuildingType.FaMuChang, _locNumber, transform.position, foucus.Size, foucus.Offset, 0.0005f, 0.25f));
            }
            else
            {
                // A locked slot builds the same comma-joined condition prompt as OpenVerify does.
                // Here the subject is the "##Public_SourceLoc" text instead of a building name.
                var buildings = unlock.UnlockCondition.GetBuildingCondition();
                string strCond = "";
                for (int i = 0; i < buildings.Count; i++)
                {
                    if (i > 0)
                    {
                        strCond += ",";
                    }

                    strCond += Language.Trans("##1098", BaseConfig<Building, BuildingFactory>.CreateEntity(buildings[i].Sid).Name, buildings[i].Value);
                }

                PromtInfo info = new PromtInfo();
                info.text = Language.Trans("##1099", Language.Trans("##Public_SourceLoc"), strCond);
                info.buttonStatus = 1;
                PromptPop.Show(info);
            }
        }
        else
        {
            var buildInfo = player.City.BuildInfosMgr.GetByBuildingId(building.Id);
            //资源建筑正在建造
            if (buildInfo != null && !(buildInfo.GetRemainingtime() > player.GetFreeBuildTime()))
            {
                new RqtAccelerateBuildByCoin(buildInfo).Exec();
            }
            else if (_uiCollectIcon.gameObject.activeSelf)
            {
                // Otherwise, a showing collect icon takes the click.
                _uiCollectIcon.OnClick();
            }
            else
            {
                //打开窗口
                OpenWindow();
                var foucus = GetComponent<BuildingFocusArgments>();
                // Otherwise, the window opens using the building's own Sid as its type.
                CMDCenter.DispatchCmd("MainScene_PreOpenBuilding", new BuildingOpenArgment((BuildingType)building.Sid, _locNumber, transform.position, foucus.Size, foucus.Offset, 0.0005f, 0.25f));
            }
        }
    }

    protected SourceLocationUnlock GetUnlock()
    {
        // The config is keyed by slot number. A missing entry is returned as null, which callers
        // treat as unlocked.
        SourceLocationUnlock unlock = BaseConfig<SourceLocationUnlock, SourceLocationUnlockFactory>.GetConfig(_locNumber);
        if (unlock != null)
        {
            if (unlock.UnlockCondition.IsOpen())
            {
                return null;
            }
        }

        return unlock;
    }

    protected override void HandleBuildStart(BuildingBuildInfo buildInfo)
    {
        var building = Player.Instance.City.GetSourceBuilding(_locNumber);
        // A record for another building is ignored here, the same way the function slot ignores
        // it.
        if (building != null && buildInfo.BuildingId == building.Id)
        {
            AddLabel((byte)(_locNumber + 100), building);
            (_uiBuildingAppearance as UpgradableSourceBuildingAppearance).SetType((SourceBuildingType)building.Sid).StartBuild();
            UpdateBuildProgress(buildInfo);
            HandleTimer();
        }
    }

    protected override void HandleBuildComplate(BuildingBuildInfo buildInfo)
    {
        var building = Player.Instance.City.GetSourceBuilding(_locNumber);
        if (building != null && buildInfo.BuildingId == building.Id)
        {
            AddLabel((byte)(_locNumber + 100), building);

            (_uiBuildingAppearance as UpgradableSourceBuildingAppearance).SetType((SourceBuildingType)building.Sid).EndBuild();
            UpdateBuildProgress(null);
            HandleTimer();
            // Unlike the function slot, a level 1 completion has no unlock step. Only upgrades
            // above level 1 show the effect.
            if (building.Level > 1)
            {
                ShowUpgradeCompleteEff();
            }
        }
        // This runs for every completion, matching or not, because the unlock condition is made of
        // building requirements that another building's completion may meet.
        UpdateLockState();
    }

    /// <summary>
    /// 显示升级完成效果
    /// </summary>
    protected virtual void ShowUpgradeCompleteEff()
    {
        var asset = ResourceManager.Instance.GetAsset<GameObject>("BuildingUpgradeComplete");
        if (asset != null)
        {
            var trans = Instantiate(asset, transform, false).GetComponent<Transform>();
            // The effect is shown at half scale and moved 50 right and 100 up in local units from
            // where it spawned.
            trans.localScale = Vector3.one * 0.5f;
            trans.localPosition += new Vector3(50, 100, 0);
        }
    }

    /// <summary>
    /// 处理每秒定时器
    /// </summary>
    protected override void HandleTimer()
    {
        base.HandleTimer();
        var city = Player.Instance.City;
        var building = city.GetSourceBuilding(_locNumber);
        // The bubble is updated only while a building exists. UpdateUpgradableIcon handles a null
        // building itself by removing the icon.
        if (building != null)
        {
            var buildInfo = city.BuildInfosMgr.GetByBuildingId(building.Id);
            UpdateBuildFreeBubble(buildInfo);
        }
        UpdateUpgradableIcon(building);
        // The collect icon is updated last so it sees the bubble state that was just set above.
        UpdateCollectIconState();
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Building_SourceCollected")
        {
            var building = Player.Instance.City.GetSourceBuilding(_locNumber);
            // The animation plays only when this slot has a building and its collect icon is
            // showing.
            if (building != null && _uiCollectIcon.gameObject.activeSelf)
            {
                // Arguments are unboxed directly: a byte slot selector, then three int amounts.
                // Boxed values of other types throw InvalidCastException.
                byte loc = (byte)args[0];
                int fa = (int)args[1];
                int tie = (int)args[2];
                int zhu = (int)args[3];
                var type = (SourceBuildingType)Player.Instance.City.GetSourceBuilding(_locNumber).Sid;

                // A selector of 0 matches every slot. Selectors 1, 2 and 3 match only slots
                // holding FaMuChang, TieKuangChang or ZhuBiChang. For example, selector 2 on a
                // FaMuChang slot plays nothing.
                if (loc == 0
                    || (loc == 1 && type == SourceBuildingType.FaMuChang)
                    || (loc == 2 && type == SourceBuildingType.TieKuangChang)
                    || (loc == 3 && type == SourceBuildingType.ZhuBiChang))
                {
                    // Each type animates its own amount. A FaMuChang slot given (0, 30, 20, 10)
                    // animates 30.
                    switch (type)
                    {
                        case SourceBuildingType.FaMuChang:
                            _uiCollectIcon.ShowCollectAnimation(fa);
                            break;
                        case SourceBuildingType.TieKuangChang:
                            _uiCollectIcon.ShowCollectAnimation(tie);
                            break;
                        case SourceBuildingType.ZhuBiChang:
                            _uiCollectIcon.ShowCollectAnimation(zhu);
                            break;
                    }
                }
            }
            // UpdateState runs after every collection command, even when no animation played, so
            // the icons and the appearance are redrawn from the updated city data.
            UpdateState();
        }
    }
}

/*
 * Slot for the single function building of the configured BuildingType. The building is looked up
 * in the player's city on each call rather than cached. Its state maps to appearance jumps:
 * locked, unlocked at level 0, building, or built. Build start and build completion act only when
 * the record's building ID matches this slot's building, and any other completion falls back to a
 * full UpdateState. OpenVerify decides whether a click may go on. It returns false after showing
 * unmet conditions, requesting a first build, or paying coins to finish a build that is within the
 * free time.
 */
using UnityEngine;
using Core;

[RequireComponent(typeof(BuildingFocusArgments))]
public class UpgradableFunctionBuildingLocation : UpgradableBuildingLocation
{
    [SerializeField]
    protected BuildingType _type = BuildingType.ShiZhengTing;
    public BuildingType Type
    {
        get
        {
            return _type;
        }
    }

    protected override void Start()
    {
        base.Start();

        // The label key is the building type as a byte. Source slots instead use their slot number
        // plus 100.
        AddLabel((byte)_type, Player.Instance.City.GetFuncBuilding(_type));
    }

    protected override void UpdateState()
    {
        var city = Player.Instance.City;
        var building = city.GetFuncBuilding(_type);
        // With no building there can be no build record, and the ternary avoids reading Id from
        // null.
        var buildInfo = building != null ? city.BuildInfosMgr.GetByBuildingId(building.Id) : null;
        //锁定状态
        if (building == null || !building.IsOpen())
        {
            (_uiBuildingAppearance as UpgradableBuildingAppearance).JumpLocked();
        }
        else
        {
            //解锁状态
            if (building.Level == 0)
            {
                (_uiBuildingAppearance as UpgradableBuildingAppearance).JumpUnlocked();
            }
            else
            {
                // At level 1 or above, a running build record selects the building look over the
                // finished look.
                if (buildInfo != null)
                {
                    (_uiBuildingAppearance as UpgradableBuildingAppearance).JumpBuilding();
                }
                else
                {
                    (_uiBuildingAppearance as UpgradableBuildingAppearance).JumpBuilt();
                }
            }
        }
        // Every branch refreshes the progress bar and the timer widgets. In the locked state
        // buildInfo is null, so the bar is hidden.
        UpdateBuildProgress(buildInfo);
        HandleTimer();
    }

    protected override void HandleBuildStart(BuildingBuildInfo buildInfo)
    {
        // A build start is ignored when the function building is absent or is not the one building.
        Building building = Player.Instance.City.GetFuncBuilding(_type);
        if (building != null && buildInfo.BuildingId == building.Id)
        {
            (_uiBuildingAppearance as UpgradableBuildingAppearance).StartBuild();
            // The bar receives the same record that started the build and takes its ID from it.
            UpdateBuildProgress(buildInfo);
            HandleTimer();
        }
    }

    protected override void HandleBuildComplate(BuildingBuildInfo buildInfo)
    {
        Building building = Player.Instance.City.GetFuncBuilding(_type);
        if (building != null && buildInfo.BuildingId == building.Id)
        {
            (_uiBuildingAppearance as UpgradableBuildingAppearance).EndBuild();
            UpdateBuildProgress(null);
            HandleTimer();
            // Reaching level 1 on completion means the first build just finished, so the
            // appearance unlocks. Higher levels show the upgrade effect instead, and level 0 does
            // neither.
            if (building.Level == 1)
            {
                (_uiBuildingAppearance as UpgradableBuildingAppearance).Unlock();
            }
            else if (building.Level > 1)
            {
                ShowUpgradeCompleteEff();
            }
        }
        else
        {
            // A completion for another building can change the queue fullness and the conditions
            // that the upgradable icon reads. UpdateState reruns those checks through HandleTimer.
            UpdateState();
        }
    }

    /// <summary>
    /// 显示升级完成效果
    /// </summary>
    protected virtual void ShowUpgradeCompleteEff()
    {
        var asset = ResourceManager.Instance.GetAsset<GameObject>("BuildingUpgradeComplete");
        // If the effect asset is missing, nothing is shown.
        if (asset != null)
        {
            Instantiate(asset, transform, false);
        }
    }

    /// <summary>
    /// 处理每秒定时器
    /// </summary>
    protected override void HandleTimer()
    {
        base.HandleTimer();

        var city = Player.Instance.City;
        var building = city.GetFuncBuilding(_type);
        // Recomputed on every tick, so the bubble and the icon always follow the current city
        // data.
        var buildInfo = building != null ? city.BuildInfosMgr.GetByBuildingId(building.Id) : null;
        UpdateBuildFreeBubble(buildInfo);
        UpdateUpgradableIcon(building);
    }

    public override bool OpenVerify(bool isTip = true)
    {
        Player player = Player.Instance;
        Building building = player.City.GetFuncBuilding(_type);
        if(building==null)
        {
            // When the city has no building of this type, a fresh entity is created from config by
            // the type ID. This lets the level and condition checks below still run.
            building = BaseConfig<Building, BuildingFactory>.CreateEntity((ushort)_type);
        }

        //未开启(解锁)
        if (building.Level == 0)
        {
            // With isTip false, a level 0 building is simply refused, with no prompt and no build
            // request.
            if (!isTip)
            {
                return false;
            }

            if (!building.IsOpen())
            {
                // Each unmet building condition becomes one "##1098" text. The texts are joined
                // with commas, so two conditions give "A,B". The joined string is then placed into
                // "##1099" together with the building name.
                var buildings = building.GetCondittion().GetBuildingCondition();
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
                info.text = Language.Trans("##1099", building.Name, strCond);
                info.buttonStatus = 1;
                PromptPop.Show(info);
            }
            else
            {
                // An open building at level 0 starts its first build in the free queue when the
                // queue check allows it. The click still returns false, so no window opens.
                if (player.City.buildInfoMgr.CheckQueuedEnabled(building))
                {
                    new RqtBuildBuilding(building, 0, false, player.City.buildInfoMgr.GetFreeQueue()).Exec();
                }
            }

            return false;
        }

        var buildInfo = player.City.BuildInfosMgr.GetByBuildingId(building.Id);
        // This uses the same free-time threshold as the bubble. A running build within that time
        // is finished with coins, and the click stops here.
        if (buildInfo != null && !(buildInfo.GetRemainingtime() > player.GetFreeBuildTime()))
        {
            new RqtAccelerateBuildByCoin(buildInfo).Exec();
            return false;
        }

        // Only a building above level 0 with no build finishable this way lets the caller
        // continue.
        return true;
    }

    public override void OnClick()
    {
    }
}

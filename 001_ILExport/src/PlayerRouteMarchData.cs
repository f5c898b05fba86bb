/*
 * Holds one march route: the formation, the hero, the troop strength, a resource object and a
 * collection speed, all read from server payloads on top of the shared route fields.
 * GetProgressValue works out the progress bar and time text from the current server time. A moving
 * march compares its end time against its initial duration. A march stationed at a resource
 * extrapolates the gathered amount at collectSpeed, capped by troop capacity. A march stationed at
 * a special target counts down a fixed window after EndTime. The icon and name getters choose a
 * configuration table by TargetType and look it up with TargetId.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Core;

/// <summary>
/// 行军数据
/// </summary>
public class PlayerRouteMarchData : PlayerRouteDataBase
{
    /// <summary>
    /// 阵型Id
    /// </summary>
    private byte formationId;
    /// <summary>
    /// 部队总兵力
    /// </summary>
    private int armyInfo;
    /// <summary>
    /// 资源对象
    /// </summary>
    private ResourcesValue resourcesObject;
    /// <summary>
    /// 当前值
    /// </summary>
    private int currentValue;
    /// <summary>
    /// 采集速度
    /// </summary>
    private float collectSpeed;
    /// <summary>
    /// 当前百分比
    /// </summary>
    private float currentProgress;
    /// <summary>
    /// 英雄
    /// </summary>
    private Hero hero;
    /// <summary>
    /// 阵型
    /// </summary>
    private NormalizeTroops troop;

    /// <summary>
    /// 构造方法
    /// </summary>
    public PlayerRouteMarchData()
    {
        // The route type is fixed at construction, so every instance reports itself as a march.
        this.routeType = RouteTypeEnum.MARCH;
    }

    /// <summary>
    /// 当前值
    /// </summary>
    public int CurrentValue { get { return currentValue; } }

    /// <summary>
    /// 当前进度
    /// </summary>
    public float CurrentProgress { get { return currentProgress; } }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="data"></param>
    public override void ReadByte(ByteArray data)
    {
        // The base fields come first, then formation (byte), hero sid (UInt16), army (Int32),
        // resources and collect speed (UInt16). The reads must follow this wire order.
        base.ReadByte(data);
        this.formationId = data.ReadUInt8();
        // The troop is looked up by formation id. GetGatherMaxValue later uses its resource
        // capacity.
        this.troop = Player.Instance.BattalionMgr.GetNormalizeTroops(formationId);
        ushort heroSid = data.ReadUInt16();
        hero = Player.Instance.HeroMgr.GetHero(heroSid);
        this.armyInfo = data.ReadInt32();
        resourcesObject = new ResourcesValue(data);
        // UpdateCollectSpeed reads TargetType and TargetId, so those must already hold this
        // route's values when it runs.
        UpdateCollectSpeed(data.ReadUInt16());
        // 如果是行军的是npc,设置npcid
        if (TargetType == TargetTypeEnum.NPC)
        {
            // For NPC targets, the target name carries a numeric id. int.Parse throws
            // FormatException if the text is not an integer.
            this.targetId = int.Parse(targetName);
        }
    }

    /// <summary>
    /// 更新相关数据
    /// </summary>
    /// <param name="data"></param>
    public override void UpdateReadByte(ByteArray data)
    {
        status = (StatusEnum)(sbyte)data.ReadUInt8();
        // End time is held until speed and resources are read, so UpdateEndTime runs after
        // SetSpeed, as in the base class.
        int endTime = data.ReadInt32();
        this.initNeedTime = data.ReadInt32();
        // This reads the same fields as the base update, plus a resource object and collect speed
        // placed between speed and the caller's refresh. The order must match the payload layout.
        SetSpeed(data.ReadUInt16());
        resourcesObject = new ResourcesValue(data);
        UpdateCollectSpeed(data.ReadUInt16());
        UpdateEndTime(endTime);
        // UpdateRelevant runs last so that overrides see every field already refreshed.
        UpdateRelevant();
    }

    /// <summary>
    /// 刷新采集速度
    /// </summary>
    /// <param name="collectSpeed"></param>
    private void UpdateCollectSpeed(ushort collectSpeed)
    {
        // The raw speed is in hundredths, so 250 becomes 2.5. For a silver resource it is scaled
        // again by 0.001, so 250 becomes 0.0025.
        this.collectSpeed = collectSpeed * 0.01f;
        if (this.TargetType == TargetTypeEnum.Resources && Core.BaseConfig<MapResourcesModel, MapResourcesFactory>.GetConfig((ushort)TargetId).Type == (int)GoodsType.SILVER)
        {
            this.collectSpeed *= 0.001f;
        }
    }

    /// <summary>
    /// 获取资源采集最大值
    /// </summary>
    /// <returns></returns>
    private int GetGatherMaxValue()
    {
        int type = Core.BaseConfig<MapResourcesModel, MapResourcesFactory>.GetConfig((ushort)TargetId).Type;
        // The cap is the troop's resource capacity converted by the resource type's weight and
        // floored. GetProgressValue uses it to limit the gathered amount.
        int value = Mathf.FloorToInt(Player.GetResourcesByWeight(type, troop.GetResourceCapacity()));
        return value;
    }

    /// <summary>
    /// 获取行军图标
    /// </summary>
    /// <returns></returns>
    public Sprite GetMarchIcon()
    {
        // "map_march" is the fallback icon for target types other than Resources and Special, and
        // for a Special target with no matching cave.
        Sprite icon = ResourceManager.Instance.GetAsset<Sprite>("map_march");
        switch(TargetType)
        {
            case RouteDataBase.TargetTypeEnum.Resources:
                MapResourcesModel config = Core.BaseConfig<MapResourcesModel, MapResourcesFactory>.GetConfig((ushort)targetId);
                icon = ResourceManager.Instance.GetAsset<Sprite>(config.MarchIcon);
                break;
            case RouteDataBase.TargetTypeEnum.Special:
                // A Special target scans every cave entry, and the first one whose Sid equals
                // targetId supplies the icon.
                Dictionary<ushort, MapCave> map = Core.BaseConfig<MapCave, MapCaveFactory>.CreateEntities();
                foreach (var item in map.Values)
                {
                    if (item.Sid == targetId)
                    {
                        return icon = ResourceManager.Instance.GetAsset<Sprite>(item.MarchIcon);
                    }
                }
                break;
        }
        return icon;
    }
    /// <summary>
    /// 获取icon
    /// </summary>
    public override string GetIcon() 
    {
        string icon = string.Empty;
        // Any status other than GO, Stationed or Returns yields an empty icon name.
        switch (status)
        {
            case StatusEnum.GO:
                icon = "RightSideZhaoMu";
                break;
            case StatusEnum.Stationed:
                icon = "RightSideRenWu";
                break;
            case StatusEnum.Returns:
                icon = "RightSideXingJun";
                break;
        }

        return icon;
    }
        
    /// <summary>
    /// 获取名字
    /// </summary>
    public override string GetName()
    {
        string name = string.Empty;
        // Resources and NPC targets share one translation key formatted with the name and level.
        // Player targets use the raw name, and any other target type gives an empty string.
        switch (TargetType)
        {
            case RouteDataBase.TargetTypeEnum.Resources:
                MapResourcesModel resourcesYield = Core.BaseConfig<MapResourcesModel, MapResourcesFactory>.GetConfig((ushort)TargetId);
                name = Language.Trans("##3073", resourcesYield.Name, resourcesYield.Level);
                break;
            case RouteDataBase.TargetTypeEnum.NPC:
                MapNpcModel mapNpcModel = Core.BaseConfig<MapNpcModel, MapNpcFactory>.GetConfig((ushort)TargetId);
                name = Language.Trans("##3073", mapNpcModel.Name, mapNpcModel.Level);
                break;
            case RouteDataBase.TargetTypeEnum.Player:
                name = TargetName;
                break;
            case RouteDataBase.TargetTypeEnum.Special:
                MapSpecialPositionModel mapSpecialPositionModel = Core.BaseConfig<MapSpecialPositionModel, MapSpecialPositionFactory>.GetConfig((ushort)TargetId);
                name = mapSpecialPositionModel.Name;
                break;
        }
        return name;
    }

    /// <summary>
    /// 获取进度值
    /// </summary>
    public override MarchProgressModel GetProgressValue()
    {
        int endTime, time;
        MarchProgressModel progressModel = new MarchProgressModel();
        // While moving, time is the seconds left until EndTime and progress is 1 − time /
        // initNeedTime. For example, 25 s left of 100 s gives 0.75.
        if (status == StatusEnum.GO || status == StatusEnum.Returns)
        {
            time = EndTime - ServerDateSync.Instance.ServerUTC;
            float distance = speed * time;
            //剩余时间
            progressModel.TimeStr = StringFormat.TimeFormat(time);
            //进度条
            float progress = 1.0f - time * 1.0f / this.initNeedTime;
            progressModel.ProgressValue = progress;
        }
        else if (status == StatusEnum.Stationed)
        {
            if (TargetType == TargetTypeEnum.Resources)
            {
                // While gathering, the amount is the stored value plus (now − begionTime) ×
                // collectSpeed, capped at the maximum. For example, 100 + 60 s × 2.5 = 250 against
                // a maximum of 1000 leaves 750, which gives time = ceil(750 / 2.5) = 300 s and
                // progress 0.25.
                int seconds = resourcesObject.GetOnlyValue();
                endTime = ServerDateSync.Instance.ServerUTC - begionTime;
                float data = seconds + (endTime) * collectSpeed;
                int gatherMaxValue = GetGatherMaxValue();
                data = data > gatherMaxValue ? gatherMaxValue : data;
                float less = gatherMaxValue - data;
                time = Mathf.CeilToInt(less * 1.0f / collectSpeed);
                // CurrentValue and CurrentProgress are refreshed only here, so they reflect the
                // most recent GetProgressValue call.
                currentValue = (int)data;
                currentProgress = data * 1.0f / gatherMaxValue;
                progressModel.ProgressValue = currentProgress;
                progressModel.ProgressStr = Core.Language.Trans("##3072", Number2StringUtils.NumberFormatByChar(currentValue, ','), Number2StringUtils.NumberFormatByChar(gatherMaxValue, ','));
                progressModel.TimeStr = StringFormat.TimeFormat(time);
            }
            else if (TargetType == TargetTypeEnum.Special)
            {
                // A special target has a window of 86400 / 4 = 21600 s after EndTime. The
                // remaining time is clamped at 0, while progress is (now − EndTime) / 21600 with
                // no clamp, so it passes 1 once the window is over.
                int endCollectTime = EndTime + 86400 / 4;
                time = endCollectTime - ServerDateSync.Instance.ServerUTC;
                time = time < 0 ? 0 : time;
                progressModel.TimeStr = StringFormat.TimeFormat(time);
                float progress = (ServerDateSync.Instance.ServerUTC - EndTime) / (86400 / 4f);
                progressModel.ProgressValue = progress;
            }
        }
        // Any other status, or a stationed march at another target type, returns the model with
        // its defaults.
        return progressModel;
    }

    /// <summary>
    /// 阵型Id
    /// </summary>
    public byte FormationId { get { return formationId; } }

    /// <summary>
    /// 部队总兵力
    /// </summary>
    public int ArmyInfo { get { return armyInfo; } }

    /// <summary>
    /// 资源对象
    /// </summary>
    public ResourcesValue ResourcesObject { get { return resourcesObject; } }

    /// <summary>
    /// 采集速度
    /// </summary>
    public float CollectSpeed { get { return collectSpeed; } }
}

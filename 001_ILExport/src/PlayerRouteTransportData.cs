using Core;
using UnityEngine;

/// <summary>
/// 玩家路线数据
/// </summary>
public class PlayerRouteTransportData : PlayerRouteDataBase
{
    public PlayerRouteTransportData()
    {
        routeType = RouteTypeEnum.TRANSPORT;
    }

    /// <summary>
    /// 资源
    /// </summary>
    ResourcesValue resourcesObject;
    /// <summary>
    ///军队战斗力
    /// </summary>
    ForceValue forceObject;
    /// <summary>
    /// 数据的获取
    /// </summary>
    public override void ReadByte(ByteArray data)
    {
        // Base fields come first, then resources, then force, matching the server byte order.
        base.ReadByte(data);
        resourcesObject = new ResourcesValue(data);
        forceObject = new ForceValue(data);
    }

    /// <summary>
    /// 获取行军图标
    /// </summary>
    public Sprite GetMarchIcon()
    {
        // Every transport uses the same map sprite, whatever it is carrying.
        return ResourceManager.Instance.GetAsset<Sprite>("map_march");
    }
    /// <summary>
    /// 资源
    /// </summary>
    public ResourcesValue ResourcesObject
    {
        get
        {
            // Null until ReadByte has run.
            return resourcesObject;
        }
    }
    /// <summary>
    ///军队战斗力
    /// </summary>
    public ForceValue ForceObject
    {
        get
        {
            return forceObject;
        }
    }
}

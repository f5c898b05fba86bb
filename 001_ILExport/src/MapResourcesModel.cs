using System;
using Core;
using UnityEngine;

/// <summary>
/// Config row for resource points, looked up by sid through GetConfig.
/// </summary>
public class MapResourcesModel : BaseConfig<MapResourcesModel, MapResourcesFactory>
{

    //资源类型
    private int type;
    //等级
    private int level;
    //采集速度
    private int collect;
    //名称
    private string name;
    //图片
    private string icon;

    //行军图标
    private readonly string t_marchIcon;

    public MapResourcesModel()
    {
        name = string.Empty;
    }

    /// <summary>
    /// 资源类型
    /// </summary>
    public int Type
    {
        get { return type; }
        set { type = value; }
    }

    /// <summary>
    /// 等级
    /// </summary>
    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    /// <summary>
    /// 采集速度
    /// </summary>
    public int Collect
    {
        get { return collect; }
        set { collect = value; }
    }

    /// <summary>
    /// 图标 
    /// </summary>
    public string MarchIcon
    {
        // t_marchIcon is readonly and set only at construction, so this property has no setter.
        get { return t_marchIcon; }
    }

    /// <summary>
    /// 名称
    /// </summary>
    public string Name
    {
        // Returns the localized text for "##" plus the raw name; the empty default gives the key
        // "##".
        get { return Language.Trans("##" + name); }
    }

    /// <summary>
    /// 图片
    /// </summary>
    public string Icon
    {
        get { return icon; }
        set { icon = value; }
    }

}

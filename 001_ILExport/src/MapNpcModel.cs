using System;
using Core;
using UnityEngine;

/// <summary>
/// Config row for map NPCs, looked up by a ushort sid through GetConfig.
/// </summary>
public class MapNpcModel : BaseConfig<MapNpcModel, MapNpcFactory>
{
    //NPC类型
    private int type;
    //等级
    private int level;
    //名称
    private string name;
    //奖励
    private int award;
    //英雄sid，0表示没有
    private int heroSid;
    //部队sid，0表示没有
    private string soldiers;
    //图标，0使用系统自带的表现形式
    private string icon;
    //详情
    private string detailed;
    //头像，0使用系统自带的表现形式
    private string head;
    //动画，0使用系统自带的表现形式
    private string animator;
    //旗帜
    public readonly string banner;

    /// <summary>
    /// Name, head and animator start empty rather than null. Detailed and icon get no default, so
    /// Detailed can build its key from a null value.
    /// </summary>
    public MapNpcModel()
    {
        name = string.Empty;
        head = string.Empty;
        animator = string.Empty;
    }

    /// <summary>
    /// NPC类型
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
    /// 名称
    /// </summary>
    public string Name
    {
        // Returns the localized text for the key "##" plus the raw name, not the raw name itself.
        // An empty name gives the key "##".
        get { return Language.Trans("##" + name); }
    }

    /// <summary>
    /// 奖励
    /// </summary>
    public int Award
    {
        get { return award; }
        set { award = value; }
    }

    /// <summary>
    /// 英雄sid，0表示没有
    /// </summary>
    public int HeroSid
    {
        get { return heroSid; }
        set { heroSid = value; }
    }

    /// <summary>
    /// 部队
    /// </summary>
    public string Soldiers
    {
        get { return soldiers; }
        set { soldiers = value; }
    }

    /// <summary>
    /// 图片
    /// </summary>
    public string Icon
    {
        get { return icon; }
        set { icon = value; }
    }

    /// <summary>
    /// 详情
    /// </summary>
    public string Detailed
    {
        // The getter returns localized text but the setter stores the raw key, so reading back
        // does not give the value that was set.
        get { return Language.Trans("##" + detailed); }
        set { detailed = value; }
    }

    /// <summary>
    /// 头像
    /// </summary>
    public string Head
    {
        get { return head; }
    }

    /// <summary>
    /// 动画
    /// </summary>
    public string Animator
    {
        get { return animator; }
    }
}

/*
 * Describes a configured prop and what happens when it is used. Its type byte chooses the label
 * shown in Name through TryGetValueDesc, and also the effect in DoUsing. DoUsing scales value by
 * the used count and credits resources, VIP time or points, chips, action points, chapter actions
 * or roses. Count holds how many the player owns, and BytesRead fills it from the server stream.
 * The IDataDisplayIcon getters return the icon, count, name and description.
 */
using Core;

/// <summary>
/// 玩法道具
/// </summary>
public partial class Prop : BaseConfig<Prop, PropFactory>, IDataDisplayIcon
{
    public const byte TYPE_NORMAL = 0;
    //木头
    public const byte TYPE_WOOD = 1;
    //铁
    public const byte TYPE_IRON = 2;
    //银币
    public const byte TYPE_SILVER = 3;
    //金币（钻石）
    public const byte TYPE_COIN = 4;
    //作为时间使用的道具
    public const byte TYPE_TIME = 5;
    //赌场筹码
    public const byte TYPE_BET = 6;
    //道具礼盒
    public const byte TYPE_CASE = 7;
    //VIP时间
    public const byte TYPE_VIP_TIME = 8;
    //VIP经验（积分）
    public const byte TYPE_VIP_EXP = 9;
    //BUFF类道具
    public const byte TYPE_BUFF = 10;
    //装备碎片
    public const byte TYPE_EQUIP_PIECE = 11;
    //英雄经验
    public const byte TYPE_HEROEXP = 12;
    //行动力
    public const byte TYPE_ACTIONPOINT = 13;
    //行军速度
    public const byte TYPE_MARCHSPEED = 14;
    //玫瑰花
    public const byte TYPE_ROSE = 15;
    //英雄碎片
    public const byte TYPE_HERO_PIECE = 16;
    public const byte TYPE_CHAPTERACTION = 26;
    //未定义的
    public const byte TYPE_NIL = 100;
    //研究队列加速道具
    public const ushort SID_TECQUEUE_PROP = 2236;
    //建造队列加速道具
    public const ushort SID_BUILDQUEUE_PROP = 2237;
    //钻石的对应值
    public const ushort COIN = 65000;
    //木头
    public const ushort WOOD = 65001;
    //铁
    public const ushort IRON = 65002;
    //银币
    public const ushort SILVER = 65003;
    //贡献点
    public const ushort CONTRIBUTION_POINT = 65004;
    //VIP积分
    public const ushort VIP_POINT = 65005;
    //行动力
    public const ushort ACTION_POINT = 65006;
    //金色兵制
    public const ushort SUBGOLD = 65007;
    //银色兵制
    public const ushort LEGIONSUBGOLD = 65008;
    //赌场筹码
    public const ushort BET = 65009;
    protected readonly string t_name;
    protected readonly string t_nickName;
    protected readonly string t_desc;
    public readonly string icon;
    //分组： 1 - 将领 2 - vip;
    public readonly byte group;
    //buff 类型： 1 - 瞬间 2 - 持续
    public readonly byte useType;
    //道具的面值
    public readonly int value;
    //类型
    public readonly byte type;
    //金币单价
    public readonly int coin;
    //品质
    public readonly byte quality;
    /// <summary>
    /// Owned amount, filled by BytesRead or through Count; a new object starts at 0.
    /// </summary>
    private int count;

    public virtual string Name
    {
        get
        {
            string text = "";
            // The value label is filled before translation. For types without one, the empty
            // string is passed as the argument.
            this.TryGetValueDesc(out text);
            return Language.Trans("##" + this.t_name, new object[] { text });
        }
    }

    /// <summary>
    /// The prop's value as a short label for its icon and name: a duration for time props, an
    /// amount for resources, experience, action points and chips. Other props have none and give
    /// false with an empty label.
    /// </summary>
    public bool TryGetValueDesc(out string desc)
    {
        switch (this.type)
        {
            case TYPE_TIME:
            case TYPE_VIP_TIME:
                desc = Number2StringUtils.Number2TimeString(this.value);
                return true;
            case TYPE_WOOD:
            case TYPE_IRON:
            case TYPE_SILVER:
            case TYPE_COIN:
            case TYPE_BET:
            case TYPE_VIP_EXP:
            case TYPE_HEROEXP:
            case TYPE_ACTIONPOINT:
                desc = Number2StringUtils.Number2String(this.value);
                return true;
        }
        desc = "";
        return false;
    }

    public virtual string NickName
    {
        get
        {
            return Language.Trans("##" + this.t_nickName);
        }
    }

    public virtual string Desc
    {
        get
        {
            // Time types show value as a duration; every other type shows it as a plain number.
            switch (this.type)
            {
                case TYPE_TIME:
                case TYPE_VIP_TIME:
                    return Language.Trans("##" + this.t_desc, new object[] { Number2StringUtils.Number2TimeString(this.value) });
            }
            // N0 groups thousands and drops decimals, so 12000 shows as 12,000 in a culture that
            // uses commas.
            return Language.Trans("##" + this.t_desc, new object[] { this.value.ToString("N0") });
        }
    }

    public virtual string LimitDesc
    {
        get
        {
            return "";
        }
    }

    /// <summary>
    /// 道具数量
    /// </summary>
    public int Count
    {
        set
        {
            this.count = value;
        }
        get
        {
            return this.count;
        }
    }

    public virtual void DoUsing(int count = 1)
    {
        // Type codes here match the TYPE_ constants. Types not handled below, such as TYPE_NORMAL
        // or TYPE_BUFF, have no effect. The amount is value times count, so a wood prop of value
        // 500 used 3 times adds 1500.
        int type = (int)this.type;
        if (type == 1)
        {
            // UpdateSource takes four amounts. Wood goes in the second slot, iron in the third,
            // silver in the fourth, and the coin branch fills the first.
            Player.Instance.UpdateSource(0, this.value * count, 0, 0);
            TipsTools.ShowSourceChange(1, this.value * count);
            return;
        }
        if (type == 2)
        {
            Player.Instance.UpdateSource(0, 0, this.value * count, 0);
            TipsTools.ShowSourceChange(2, this.value * count);
            return;
        }
        if (type == 3)
        {
            Player.Instance.UpdateSource(0, 0, 0, this.value * count);
            TipsTools.ShowSourceChange(3, this.value * count);
            return;
        }
        if (type == 4)
        {
            // Coin shows no change tip, unlike the three resource branches above.
            Player.Instance.UpdateSource(this.value * count, 0, 0, 0);
            return;
        }
        if (type == 6)
        {
            GamblingManager.Instance.SetGamblingCion(this.value * count);
            return;
        }
        if (type == 8)
        {
            Player.Instance.VIPMgr.AddTime(this.value * count);
            return;
        }
        if (type == 9)
        {
            Player.Instance.VIPMgr.AddPoint(this.value * count);
            return;
        }
        if (type == 13)
        {
            // The check uses the points held before adding. At 999 the full amount is still added;
            // at 1000 or more nothing is added and a tip is shown instead.
            if (Player.Instance.ActionPoints <= 999)
            {
                Player.Instance.AddActionPoint(count * this.value);
                return;
            }
            TipsCoontrol.Show(Language.Trans("##10687", new object[0]), 24);
            return;
        }
        if (type == 26)
        {
            // Chapter actions get count and value as separate arguments, not their product.
            Player.Instance.ChapterBattleMgr.AddAction(count, this.value);
            return;
        }
        if (type != 15)
        {
            return;
        }
        // Roses are added by count alone; value is not used.
        Player.Instance.UpdateRose(count);
    }

    public virtual Prop BytesRead(ByteArray data)
    {
        // The stream holds only the owned count as a 32-bit integer. Returning this lets
        // PropManager chain the call onto CreateEntity.
        this.count = data.ReadInt32();
        return this;
    }

    public virtual bool CanUse()
    {
        return true;
    }

    public string GetIcon()
    {
        return this.icon;
    }

    public int GetCount()
    {
        return this.count;
    }

    public string GetName()
    {
        return this.Name;
    }

    public string GetDesc()
    {
        return this.Desc;
    }
}

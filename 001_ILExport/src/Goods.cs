/*
 * Describes one shop entry read from a byte stream: what is sold (a resource amount or a prop),
 * its price, its currency and a percentage discount. BytesRead fills every field in a fixed order.
 * GetRealPrice, GetName and GetProp then derive price and display data from those fields.
 * UnpackGoods applies a purchase locally by taking the discounted cost from the matching currency,
 * then adding the bought amount to the player. Setters are protected, so only this class and
 * subclasses change the values.
 */
using Core;
using System;
using System.Diagnostics;
using UnityEngine;

public class Goods
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ushort _sid;
    public ushort Sid
    {
        get
        {
            return _sid;
        }
        protected set
        {
            _sid = value;
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte _groupType;
    public byte GroupType
    {
        get
        {
            return _groupType;
        }
        protected set
        {
            _groupType = value;
        }
    }

    /// <summary>
    /// 物品道具的Sid
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ushort _propSid;
    public ushort PropSid
    {
        get
        {
            return _propSid;
        }
        protected set
        {
            _propSid = value;
        }
    }

    /// <summary>
    /// 物品类型
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private GoodsType _type;
    public GoodsType Type
    {
        get
        {
            return _type;
        }
        protected set
        {
            _type = value;
        }
    }

    /// <summary>
    /// 物品数量
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _value;
    public int Value
    {
        get
        {
            return _value;
        }
        protected set
        {
            _value = value;
        }
    }

    /// <summary>
    /// 购买价格类型
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private GoodsPriceType _priceType;
    public GoodsPriceType PriceType
    {
        get
        {
            return _priceType;
        }
        protected set
        {
            _priceType = value;
        }
    }

    /// <summary>
    /// 购买价格
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _price;
    public int Price
    {
        get
        {
            return _price;
        }
        protected set
        {
            _price = value;
        }
    }

    /// <summary>
    /// 物品折扣
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _discount;
    public int Discount
    {
        get
        {
            return _discount;
        }
        protected set
        {
            _discount = value;
        }
    }

    /// <summary>
    /// Prop goods map to their own PropSid; every other type maps to a fixed id per resource, with
    /// one shared fallback id for any type not listed, including COIN.
    /// </summary>
    public Prop GetProp()
    {
        if (Type == GoodsType.PROP)
        {
            return Prop.CreateEntity(PropSid);
        }
        ushort propid = 0;
        switch (Type)
        {
            case GoodsType.WOOD:
                propid = 65001; break;
            case GoodsType.IRON:
                propid = 65002; break;
            case GoodsType.SILVER:
                propid = 65003; break;
            default:
                propid = 65000; break;
        }
        return Prop.CreateEntity(propid);
    }
    public int GetRealPrice()
    {
        // Discount is a percentage of Price: price 250 at discount 80 gives 200; the cast
        // truncates toward zero.
        int realprice = (int)(Price * (Discount / 100.0f));
        // Clamps to at least 1, so price 3 at discount 20 (0.6, truncated to 0) still costs 1.
        realprice = realprice < 1 ? 1 : realprice;
        return realprice;
    }

    public string GetName()
    {
        Prop prop = GetProp();
        if (Type == GoodsType.PROP)
        {
            // Only prop goods get a multiplier suffix, and only above one unit; resources show a
            // formatted amount before the name.
            if (Value > 1)
            {
                return prop.Name + " × " + Value.ToString();
            }
            else
            {
                return prop.Name;
            }
        }
        else
        {
            return Number2StringUtils.Number2String(Value) + " " + prop.Name;
        }
    }

    public virtual void UnpackGoods(int count = 1)
    {
        Player p = Player.Instance;
        // Both cost and amount scale with count: 2 units at real price 200 and Value 50 cost 400
        // and give 100.
        int cost = GetRealPrice() * count;
        int value = Value * count;
        //计算代价
        switch (PriceType)
        {
            case GoodsPriceType.COIN:
                p.UpdateSource(-cost, 0, 0, 0);
                break;
            case GoodsPriceType.WOOD:
                p.UpdateSource(0, -cost, 0, 0);
                break;
            case GoodsPriceType.IRON:
                p.UpdateSource(0, 0, -cost, 0);
                break;
            case GoodsPriceType.LEGION_HONOR:
                {
                    LegionSelfMemberInfo info = p.LegionMgr.Self.SelfMemberInfo;
                    info.SetHonor(info.Honor - cost);
                    break;
                }
            case GoodsPriceType.SUBGOLD:
                p.SetSubGold(-cost);
                break;
            // Any other price type is charged from the fourth source slot, the same slot that
            // SILVER goods add to.
            default:
                p.UpdateSource(0, 0, 0, -cost);
                break;
        }
        //计算获得
        switch (Type)
        {
            // Cost is applied before the gain; a goods type not listed here takes the cost but
            // adds nothing.
            case GoodsType.COIN:
                p.UpdateSource(value, 0, 0, 0);
                break;
            case GoodsType.WOOD:
                p.UpdateSource(0, value, 0, 0);
                break;
            case GoodsType.IRON:
                p.UpdateSource(0, 0, value, 0);
                break;
            case GoodsType.SILVER:
                p.UpdateSource(0, 0, 0, value);
                break;
            case GoodsType.PROP:
                p.PropMgr.UpdateProp(PropSid, value);
                break;
        }
    }

    /// <summary>
    /// Reads fields in the exact wire order: ushort Sid, byte GroupType, signed byte Type, int
    /// Value, ushort PropSid, signed byte PriceType, int Price, signed byte Discount. Reordering
    /// breaks every later field and any subclass read that follows. Returns this so callers can
    /// chain.
    /// </summary>
    public virtual Goods BytesRead(ByteArray data)
    {
        Sid = data.ReadUInt16();
        GroupType = data.ReadUInt8();
        Type = (GoodsType)(Byte)data.ReadInt8();
        Value = data.ReadInt32();

        PropSid = data.ReadUInt16();
        PriceType = (GoodsPriceType)(Byte)data.ReadInt8();
        Price = data.ReadInt32();
        Discount = data.ReadInt8();

        // Entries of group type 5 also log their Sid and PropSid to the Unity console.
        if (GroupType == 5)
        {
            UnityEngine.Debug.LogFormat("sid = {0},propsid = {1}", Sid, PropSid);
        }
        return this;
    }
}

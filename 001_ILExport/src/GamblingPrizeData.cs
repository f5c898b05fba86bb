/*
 * Describes one prize (its type, amount, prop sid and open flag), filled from a server buffer by
 * BytesData or from plain values by Create, with the display Prop looked up from config.
 */
using Core;
using System.Collections.Generic;
using UnityEngine.UI;

public class GamblingPrizeData
{
    /// <summary>
    /// Prop sids used for non-PROP types; a type missing here throws KeyNotFoundException on
    /// lookup.
    /// </summary>
    private Dictionary<GamblingPrizeType, ushort> pairs = new Dictionary<GamblingPrizeType, ushort>()
    {
        { GamblingPrizeType.COIN,      65000 },
        { GamblingPrizeType.WOOD,      65001 },
        { GamblingPrizeType.IRON,      65002 },
        { GamblingPrizeType.SILVER,    65003 },
        { GamblingPrizeType.SUBGOLD,   65007 },
        { GamblingPrizeType.GAMBLINGCION, 65009 }
    };

    public GamblingPrizeType Type { get; protected set; }
    public int Value { get; protected set; }
    public ushort PropSid { get; protected set; }
    public bool IsOpen { get; protected set; }
    public Prop Prop { get; protected set; }
    public short ID { get; set; }

    public GamblingPrizeData()
    {
    }

    public GamblingPrizeData(short ID)
    {
        this.ID = ID;
    }

    /// <summary>
    /// Wire order is a type byte, an Int32 amount, then a UInt16 prop sid; the type-based Prop is
    /// set first, and InitProp replaces it when the sid is nonzero.
    /// </summary>
    public GamblingPrizeData BytesData(ByteArray data)
    {
        Type = (GamblingPrizeType) data.ReadUInt8();
        Value = data.ReadInt32();

        if (Type != GamblingPrizeType.PROP)
        {
            Prop = BaseConfig<Prop, PropFactory>.CreateEntity(pairs[Type]);
        }

        PropSid = data.ReadUInt16();
        IsOpen = true;
        
        InitProp();

        return this;
    }

    public GamblingPrizeData Create(byte type, ushort sid, int count)
    {
        Type = (GamblingPrizeType) type;
        if (Type != GamblingPrizeType.PROP)
        {
            Prop = BaseConfig<Prop, PropFactory>.CreateEntity(pairs[Type]);
        }

        Value = count;
        PropSid = sid;
        IsOpen = true;
        
        InitProp();

        return this;
    }
    
    /// <summary>
    /// When PropSid is zero, Prop keeps the type-based entry, or stays null for a PROP type.
    /// </summary>
    private void InitProp()
    {
        if (PropSid != 0)
        {
            Prop = BaseConfig<Prop, PropFactory>.CreateEntity(PropSid);
        }
    }

    public void SetPirzeOpenData(bool b)
    {
        IsOpen = b;
    }

    public void SetValue(int index)
    {
        Value = index;
    }
}

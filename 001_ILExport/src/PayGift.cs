/*
 * Represents one purchasable gift pack parsed from a server packet. The constructor reads every
 * field in a fixed order through ReadByte and then classifies the gift. A hero sid makes it Hero,
 * otherwise an equip sid makes it Equip, otherwise an award containing prop 5650 makes it Rose,
 * and anything else is Normal. IsPropSpecial and IsEquipSpecial check an id against the pack's two
 * id lists, ReduceByCount uses up one purchase from the first nonzero limit, and SortList orders
 * gifts by display weight from highest to lowest.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

public class PayGift
{
    public enum PayGiftType
    {
        Hero = 0,//选择英雄
        Equip = 1,//选择装备
        Normal = 2,//一般
        Rose=3,//玫瑰+英雄
    }

    ushort payId;

    byte giftTimeType;

    ushort discount;

    /// <summary>
    /// 0 试炼爆炸 1首冲类型 2体力不足类型 3普通类型
    /// </summary>
    byte promotionType;
    string title;
    string content;
    string bannerImage;
    ushort heroSid;
    ushort equipSid;

    int showWeights;
    byte popUp;

    ushort dailyBuyLimit;
    ushort totalBuyLimit;
    ushort lifeLongLimit;
    List<ushort> specialPropIds;
    List<ushort> equipPropIds;
    AwardData award;
    /// <summary>
    ///结束unix时间戳 
   /// </summary>
    int endTime;
    PayGiftType giftType;

    public PayGift(ByteArray data)
    {
        ReadByte(data);
    }


    public ushort PayId
    {
        get
        {
            return payId;
        }
    }

    public byte GiftTimeType
    {
        get
        {
            return giftTimeType;
        }
    }

    public ushort Discount
    {
        get
        {
            return discount;
        }
    }

    public byte PromotionType
    {
        get
        {
            return promotionType;
        }
    }

    public string Title
    {
        get
        {
            return title;
        }
    }

    public string Content
    {
        get
        {
            return content;
        }
    }

    public string BannerImage
    {
        get
        {
            return bannerImage;
        }
    }

    public ushort HeroSid
    {
        get
        {
            return heroSid;
        }
    }

    public ushort EquipSid
    {
        get
        {
            return equipSid;
        }
    }

    public int ShowWeights
    {
        get
        {
            return showWeights;
        }
    }

    public byte PopUp
    {
        get
        {
            return popUp;
        }
    }

    public ushort DailyBuyLimit
    {
        get
        {
            return dailyBuyLimit;
        }
    }

    public ushort TotalBuyLimit
    {
        get
        {
            return totalBuyLimit;
        }
    }
    public ushort LifeLongLimit
    {
        get
        {
            return lifeLongLimit;
        }
    }

    public AwardData Award
    {
        get
        {
            return award;
        }
    }

    public int EndTime
    {
        get
        {
            return endTime;
        }
    }

    public PayGiftType GiftType
    {
        get { return giftType; }
    }

    /// <summary>
    /// The read order must match the packet layout exactly. Each read moves the stream forward, so
    /// reordering or inserting a read shifts every later field.
    /// </summary>
    public void ReadByte(ByteArray data)
    {
        payId = data.ReadUInt16();
        giftTimeType = data.ReadUInt8();
        discount = data.ReadUInt16();
        promotionType = data.ReadUInt8();
        title = data.ReadUTF8();
        content = data.ReadUTF8();
        bannerImage = data.ReadUTF8();
        heroSid = data.ReadUInt16();
        equipSid = data.ReadUInt16();
        showWeights = data.ReadInt32();
        popUp = data.ReadUInt8();
        dailyBuyLimit = data.ReadUInt16();
        totalBuyLimit = data.ReadUInt16();
        lifeLongLimit = data.ReadUInt16();

        // Each list has a one-byte count in front of it, so a list can hold at most 255 ids, and 0
        // gives an empty list.
        specialPropIds = new List<ushort>();
        byte num = data.ReadUInt8();
        for (int i = 0; i < num; i++)
        {
            specialPropIds.Add(data.ReadUInt16());
        }

        num = data.ReadUInt8();
        equipPropIds = new List<ushort>();
        for (int i = 0; i < num; i++)
        {
            equipPropIds.Add(data.ReadUInt16());
        }

        // The award is parsed in place, and endTime follows it, so AwardData.BytesRead has to
        // consume exactly the award's bytes.
        award = new AwardData();
        award.BytesRead(data);

        endTime = data.ReadInt32();

        // Hero has the highest priority: with heroSid 12 and equipSid 7 the gift becomes Hero.
        if (heroSid > 0)
        {
            giftType=PayGiftType.Hero;
        }
        else if (equipSid > 0)
        {
            giftType=PayGiftType.Equip;
        }
        else
        {
            if (award.IsHasProp(5650))
                giftType=PayGiftType.Rose;
            else
                giftType=PayGiftType.Normal;
        }
    }

    /// <summary>
    /// Linear search over the ids read from the packet, returning false for an empty list.
    /// </summary>
    public bool IsPropSpecial(ushort propSid)
    {
        for (int i = 0; i < specialPropIds.Count; i++)
        {
            if (specialPropIds[i] == propSid)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsEquipSpecial(ushort equipSid)
    {
        for (int i = 0; i < equipPropIds.Count; i++)
        {
            if (equipPropIds[i] == equipSid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only one counter goes down per call, checked in the order lifelong, total, daily. With
    /// lifelong 0, total 3 and daily 1, total becomes 2 and daily stays 1. Nothing changes when all
    /// three are 0.
    /// </summary>
    public void ReduceByCount()
    {
        if (lifeLongLimit > 0)
        {
            lifeLongLimit--;
        }
        else if (totalBuyLimit > 0)
        {
            totalBuyLimit--;
        }
        else if (dailyBuyLimit > 0)
        {
            dailyBuyLimit--;
        }
    }

    /// <summary>
    /// Returns 1 when a has the lower weight, so higher weights sort first; weights 5 and 9 come
    /// out as 9 then 5. Equal weights return 0, and List.Sort does not keep their original order.
    /// </summary>
    public static int SortList(PayGift a, PayGift b)
    {
        if (a.ShowWeights < b.ShowWeights)
        {
            return 1;
        }
        else if (a.ShowWeights > b.ShowWeights)
        {
            return -1;
        }
        return 0;
    }
}

/*
 * Keeps the client's list of pay gifts and re-requests it from the server over time. Refresh
 * records the server time and sends a request. ReadByte parses a reply: it rebuilds the list,
 * sorts it, finds the gift that ends soonest and broadcasts "Pay_GetGiftData". HandlerCmd calls
 * Refresh on "ServerTime" once Interval_Time has passed since the last Refresh, and it also calls
 * Refresh on "ServerDay".
 */
using Core;
using System.Collections.Generic;

public class PayGiftManager : ICmdReceiver
{
    private List<PayGift> giftDataList;
    private const int Interval_Time = 300;      // 刷新时间间隔
    private int last_Time;                      // 上次刷新时间
    /// <summary>
    /// This is a position in the sorted list, or -1 when ReadByte found no gifts.
    /// </summary>
    private int fastestIndex;                   //记录时间最近的物品                     

    public PayGiftManager()
    {
        giftDataList = null;
        this.RegistCmd("ServerTime");
        giftDataList = new List<PayGift>();
    }

    public List<PayGift> GiftDataList
    {
        get { return giftDataList; }
    }

    /// <summary>
    /// 获取礼包索引
    /// </summary>
    public int GetGiftIndex(PayGift.PayGiftType giftType, ushort sid)
    {
        int count = giftDataList.Count;
        PayGift tmpPayGift = null;
        // Only Hero and Equip gifts are matched by sid; any other type falls through to -1.
        if (giftType == PayGift.PayGiftType.Hero)
        {
            for (int i = 0; i < count; i++)
            {
                tmpPayGift = giftDataList[i];
                if (tmpPayGift.GiftType == giftType && tmpPayGift.HeroSid == sid)
                {
                    return i;
                }
            }
        }
        else if (giftType == PayGift.PayGiftType.Equip)
        {
            for (int i = 0; i < count; i++)
            {
                tmpPayGift = giftDataList[i];
                if (tmpPayGift.GiftType == giftType && tmpPayGift.EquipSid == sid)
                {
                    return i;
                }
            }
        }

        return -1;
    }
    /// <summary>
    /// 获取礼包索引
    /// </summary>
    public int GetGiftIndex(PayGift.PayGiftType giftType)
    {
        int count = giftDataList.Count;
        PayGift tmpPayGift = null;
        // Returns the first gift of that type in the list's sorted order.
        for (int i = 0; i < count; i++)
        {
            tmpPayGift = giftDataList[i];
            if (tmpPayGift.GiftType == giftType)
            {
                return i;
            }
        }
        return -1;
    }


    /// <summary>
    /// 向服务器发送请求
    /// </summary>
    public void Refresh()
    {
        last_Time = ServerDateSync.Instance.ServerUTC;
        new NetPayGetGiftData().Exec();
    }

    /// <summary>
    /// 数据失效时间最短
    /// </summary>
    public PayGift GetFastGift()
    {
        // Returns null when there are no gifts or no index has been chosen.
        if (fastestIndex < 0 || giftDataList.Count < 1)
        {
            return null;
        }

        return GiftDataList[fastestIndex];
    }

    /// <summary>
    /// 解析网络消息
    /// </summary>
    public void ReadByte(ByteArray data)
    {
        fastestIndex = -1;
        giftDataList.Clear();
        // The count is a single byte, so one reply holds at most 255 gifts.
        byte len = data.ReadUInt8();
        for (int i = 0; i < len; i++)
        {
            PayGift payGift = new PayGift(data);
            giftDataList.Add(payGift);
        }

        // Sorting happens before the search, so fastestIndex refers to sorted positions.
        giftDataList.Sort(PayGift.SortList);

        if (giftDataList.Count > 0)
        {
            // The search starts at index 0 even if that gift has already ended. A later gift
            // replaces it only if it ends earlier and has not yet ended. For example, end times
            // [500, 300, 200] at time 250 pick index 1.
            int closeTime = giftDataList[0].EndTime;
            fastestIndex = 0;
            for (int i = 1; i < giftDataList.Count; i++)
            {
                if (giftDataList[i].EndTime < closeTime 
                    && ServerDateSync.Instance.ServerUTC < giftDataList[i].EndTime)
                {
                    closeTime = giftDataList[i].EndTime;
                    fastestIndex = i;
                }
            }
        }


        CMDCenter.DispatchCmd("Pay_GetGiftData");
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "ServerTime")
        {
            // last_Time stays 0 until the first Refresh, so the timer alone never starts
            // refreshing.
            if (last_Time != 0 && (ServerDateSync.Instance.ServerUTC - last_Time) >= Interval_Time)
            {
                Refresh();
            }
        }
        else if (cmd == "ServerDay")
        {
            Refresh();
        }
    }
}

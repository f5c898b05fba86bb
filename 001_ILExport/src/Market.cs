/*
 * Caches two shop lists parsed from server byte streams: a full goods list and a discount list
 * that expires at a stored time. The query methods return cached data when it is present;
 * otherwise they send a request and return null or an empty list. When the reply arrives,
 * BytesRead or BytesReadDiscountGoods refills the matching list and dispatches "Market_Init" so
 * callers can query again. Reset empties both caches so the next query requests fresh data.
 */
using System.Collections.Generic;
using Core;

public class Market
{

    /// <summary>
    /// Filled only by BytesRead; m_goodsReceived tells an empty reply apart from a list never
    /// received.
    /// </summary>
    private List<Goods> m_goodslist = new List<Goods>();
    private List<Goods> m_discountGoods = new List<Goods>();
    private bool m_goodsReceived = false;
    /// <summary>
    /// 刷新次数
    /// </summary>
    public int RefreshTimes
    {
        set;
        get;

    }
    /// <summary>
    /// 下次刷新时间
    /// </summary>
    public int RefreshUTC
    {
        private set;
        get;
    }
    /// <summary>
    /// 下次刷新需要消耗货币数
    /// </summary>
    public int GetRefreshCoin()
    {
        var config = BaseConfig<CommonConfig, CommonConfigFactory>.CreateEntity(701);
        int[] cost = config.Datas;
        // Clamps the index to the last entry: with 3 costs and RefreshTimes 5, index 2 is used, so
        // the last cost repeats for every later refresh.
        int costIndex = RefreshTimes >= cost.Length ? cost.Length - 1 : RefreshTimes;
        return cost[costIndex];
    }
    /// <summary>
    /// 获取商品
    /// </summary>
    public Goods GetGoods(ushort propSid)
    {
        if (!this.m_goodsReceived)
        {

            // A list not yet received triggers a server request and gives null this time; every
            // call until it arrives sends another request.
            RqtMarket rqt = new RqtMarket();
            rqt.Exec();
            return null;
        }
        else {
            // Linear search that returns the first item with this PropSid and ignores any later
            // duplicates.
            for (int i = 0; i < this.m_goodslist.Count; i++)
            {
                if (this.m_goodslist[i].PropSid == propSid)
                {
                    return this.m_goodslist[i];
                }
            }
            return null;
        }
    }
    /// <summary>
    /// 获取商品
    /// </summary>
    public List<Goods> GetGoodsList(ushort propSid)
    {
        if (!this.m_goodsReceived)
        {
          
            RqtMarket rqt = new RqtMarket();
            rqt.Exec();
            return null;
        }
        else
        {
            // Collects every item with this PropSid, giving an empty list rather than null when
            // none match.
            List<Goods> list = new List<Goods>();
            for (int i = 0; i < this.m_goodslist.Count; i++)
            {
                if (this.m_goodslist[i].PropSid == propSid)
                {
                    list.Add(m_goodslist[i]);
                    
                }
            }
            return list;
        }
    }

    /// <summary>
    /// 获取一组商品
    /// </summary>
    /// <param name="gourpType"></param>
    /// <returns></returns>
    public List<Goods> GetGoods(int gourpType)
    {
        // Group 0 selects the discount list; any other value filters the full list by GroupType.
        if (gourpType == 0)
        {
            // A discount list not yet received, or whose refresh time has passed, is fetched
            // again; an empty list received before that time is kept.
            if (RefreshUTC <= ServerDateSync.Instance.ServerUTC)
            {
                RqtDiscountMarket rqt = new RqtDiscountMarket();
                rqt.Exec();
                return new List<Goods>();
            }
            else
                return new List<Goods>(m_discountGoods.ToArray());
        }
        else
        {
            if (!this.m_goodsReceived)
            {
              
                RqtMarket rqt = new RqtMarket();
                rqt.Exec();
                return new List<Goods>();
            }
            else
            {
                List<Goods> list = new List<Goods>();
                for (int i = 0; i < this.m_goodslist.Count; i++)
                {
                    if (this.m_goodslist[i].GroupType == gourpType)
                    {
                        list.Add(m_goodslist[i]);
                    }
                }
                return list;
            }
        }
    }

    public  void Reset()
    {
        this.m_goodslist.Clear();
        this.m_discountGoods.Clear();
        this.m_goodsReceived = false;
        // RefreshUTC 0 puts the expiry in the past, so the next group-0 query requests the
        // discount list again.
        this.RefreshUTC = 0;
    }

    public void BytesReadDiscountGoods(ByteArray data)
    {
        // Read order is a signed byte for the refresh count, then an unsigned byte for the item
        // count (at most 255), then each item.
        RefreshTimes = data.ReadInt8();
        int count = data.ReadUInt8();
        m_discountGoods.Clear();
        m_discountGoods.Capacity = count;
        for (int i = 0; i < count; i++)
        {
            m_discountGoods.Add(new DiscountGoods().BytesRead(data));
        }
        // Expiry is the current server time plus the offset GetServerDateDif gives for 24:00:00.
        RefreshUTC = ServerDateSync.Instance.ServerUTC + ServerDateSync.Instance.GetServerDateDif(24, 0, 0);
            
        CMDCenter.DispatchCmd("Market_Init", new object[0]);
    }

    public void BytesRead(ByteArray data)
    {
        int count = data.ReadInt16();
        this.m_goodslist.Clear();
        // Set before parsing, so a reply with zero items still counts as received.
        this.m_goodsReceived = true;
        this.m_goodslist.Capacity = count;
        for (int i = 0; i < count; i++)
        {
            this.m_goodslist.Add(new Goods().BytesRead(data));

        }
        // Both readers raise the same "Market_Init" command.
        CMDCenter.DispatchCmd("Market_Init", new object[0]);
    }
}

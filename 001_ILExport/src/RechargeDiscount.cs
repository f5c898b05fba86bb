/*
 * Tracks a recharge discount activity: a list of goods, the running recharge total in cents and a
 * countdown in milliseconds. ReadByte parses the server snapshot, groups the goods into three
 * price tiers via HandlerGoodsList and starts listening for Pay_Complete. Each completed payment
 * adds its cent price to the total and dispatches Common_Activity_Update.
 */
using Core;
using System;
using System.Collections.Generic;

public class RechargeDiscount : ActivityType, ICmdReceiver
{
    public const ushort ActivitySid = 15;
    private int rechargeMoneyNum;
    private int countDown = 0; // 单位ms
    private List<RechargeDiscountGoods> _good;
    private List<List<RechargeDiscountGoods>> _goodBySortList;
    private int firstCommodityPrice;
    private int secondCommodityPrice;
    private int thirdCommodityPrice;

	public override void Init ()
	{
        base.Init();
        _good = new List<RechargeDiscountGoods>();
        _goodBySortList = new List<List<RechargeDiscountGoods>>();
	}


    public float GetNeedCent()
    {
        // Converts cents to whole units rounded to two places; 1999 gives 19.99.
        return (float) Math.Round(rechargeMoneyNum / 100f,2);
    }


    public override ActivityType ReadByte(ByteArray data)
    {
        // A signed 16-bit count, then that many goods, then the total and the countdown as Int32
        // values, read in that order.
        var goodsNum = data.ReadInt16();
        for (int i = 0; i < goodsNum; i++)
        {
            _good.Add(new RechargeDiscountGoods().BytesRead(data));
        }
        rechargeMoneyNum = data.ReadInt32();
        countDown = data.ReadInt32();
        HandlerGoodsList();
        this.UnRegistAllCmd();
        this.RegistCmd("Pay_Complete",false,CmdPriority.Low);
        CMDCenter.DispatchCmd("Get_RechargeDiscount");
        return this;
    }

    public void HandlerGoodsList()
    {
        // Needs at least one goods entry, since _good[0] throws on an empty list. Tier one is the
        // first item's price, tier two the first different price met in list order, tier three the
        // first price matching neither.
        var lastGoods = _good[0].Price;
        List<RechargeDiscountGoods> sortList = new List<RechargeDiscountGoods>();
        List<RechargeDiscountGoods> sortList2 = new List<RechargeDiscountGoods>();
        List<RechargeDiscountGoods> sortList3 = new List<RechargeDiscountGoods>();
        foreach (var rechangrDiscountGoodse in _good)
        {
            if (rechangrDiscountGoodse.Price == lastGoods)
            {
                firstCommodityPrice = rechangrDiscountGoodse.Price;
                continue;
            }
            secondCommodityPrice = rechangrDiscountGoodse.Price;
            break;
        }
        foreach (var rechangrDiscountGoodse in _good)
        {
            if(rechangrDiscountGoodse.Price != firstCommodityPrice && rechangrDiscountGoodse.Price != secondCommodityPrice)
            {
                thirdCommodityPrice = rechangrDiscountGoodse.Price;
                break;
            }
        }
        // Example: prices 6, 6, 30, 98, 30 give tiers 6, 30, 98 and groups [6, 6], [30, 30], [98];
        // any price other than the first two tiers lands in the third group.
        foreach (var rechangrDiscountGoodse in _good)
        {
            if(rechangrDiscountGoodse.Price == firstCommodityPrice)
            {
                sortList.Add(rechangrDiscountGoodse);
            }
            else if(rechangrDiscountGoodse.Price == secondCommodityPrice)
                    sortList2.Add(rechangrDiscountGoodse);
            else
            {
                sortList3.Add(rechangrDiscountGoodse);
            }
        }
        // The three groups are appended, not replaced, on every call.
        _goodBySortList.Add(sortList);
        _goodBySortList.Add(sortList2);
        _goodBySortList.Add(sortList3);
    }

    public List<List<RechargeDiscountGoods>> GetDiscountGoodsList()
    {
        // Copies the outer list only; the inner group lists are the same objects.
        return new List<List<RechargeDiscountGoods>>(_goodBySortList);
    }

    public int GetCountDown()
    {
        return countDown;
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Pay_Complete")
        {
            // args[0] is unboxed as ushort, so the pay id must arrive as a boxed ushort.
            rechargeMoneyNum += Player.Instance.PayGroup.GetModelById((ushort)args[0]).GetCentPrice();
            CMDCenter.DispatchCmd("Common_Activity_Update", Sid,this);
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        this.UnRegistAllCmd();
    }

}

using System;
using Core;

/// <summary>
/// 充值项：充值表的一行（sid 为服务端与商店共用的充值id），商店回复价格查询后带上商店的标价
/// </summary>
public class PayModel : BaseConfig<PayModel, PayModelFactory>
{
    /// <summary>
    /// 充值类型（HotIL 的 FixerEx 以此类型传值）
    /// </summary>
    public enum PayType : byte
    {
    }

    private readonly string sku = string.Empty;//sku 商店商品id
    private readonly double money;//money 价格（美元）

    private string price;//商店标价（带货币符号）
    private decimal priceAmount;//商店标价数值

    public string Sku
    {
        get { return sku; }
    }

    public double Money
    {
        get { return money; }
    }

    /// <summary>
    /// Until the store has answered the price query, the table's dollar price is shown.
    /// </summary>
    public string Price
    {
        get { return price ?? string.Format("${0:0.00}", money); }
    }

    public decimal PriceAmount
    {
        get { return price == null ? (decimal)money : priceAmount; }
    }

    /// <summary>
    /// 以分计的价格（充值累计活动按此累加）
    /// </summary>
    public int GetCentPrice()
    {
        return (int)Math.Round(money * 100);
    }

    public void UpdatePrice(string price, decimal priceAmount)
    {
        this.price = price;
        this.priceAmount = priceAmount;
    }
}

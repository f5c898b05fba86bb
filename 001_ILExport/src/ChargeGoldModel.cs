/*
 * Describes one gold purchase entry (gold amount, bonus, limit type, hot flag, icon and server pay
 * id) through read-only accessors, plus a purchasable flag that only UpdateState changes.
 * GetChargeGoldByPayId finds an entry by pay id by scanning all entries that CreateEntities
 * returns.
 */
using System.Collections.Generic;
using Core;

public class ChargeGoldModel : BaseConfig<ChargeGoldModel, ChargeGoldFactory>
{
    private ushort gold;//gold 元宝

    private ushort addedgold;//addedgold 增送

    private ushort limit;//limit 每日购买限制

    private ushort isHot;//isHot 是否热销 

    private string icon;//icon icon

    private ushort payId;//paid 对应服务端的paid

    private bool state;//是否可购买

    public enum PayLimit : ushort
    {
        Normal = 0,
        Day = 1,
        Forever = 2,
        Free = 3,
    }

    public ushort Gold
    {
        get { return gold; }
    }

    public ushort Addedgold
    {
        get { return addedgold; }
    }

    /// <summary>
    /// The stored number is cast straight to PayLimit, so a value outside 0 to 3 comes back as an
    /// unnamed enum value and not as an error.
    /// </summary>
    public PayLimit Limit
    {
        get { return (PayLimit)limit; }
    }

    /// <summary>
    /// Any nonzero stored value counts as hot, not just 1.
    /// </summary>
    public bool IsHot
    {
        get { return isHot > 0; }
    }

    public string Icon
    {
        get { return icon; }
    }

    public bool State
    {
        get { return state; }
    }

    public void UpdateState(bool state)
    {
        this.state = state;
    }

    public ushort PayId
    {
        get { return payId; }
    }

    /// <summary>
    /// Linear scan that returns the first entry whose PayId matches, or null if none does; if two
    /// entries share a pay id, dictionary enumeration order decides which one is returned.
    /// </summary>
    public static ChargeGoldModel GetChargeGoldByPayId(ushort payId)
    {
        Dictionary<ushort, ChargeGoldModel> chargeGoldModels = ChargeGoldModel.CreateEntities();
        foreach (var item in chargeGoldModels.Values)
        {
            if (item.PayId == payId)
            {

                return item;
            }

        }
        return null;
    }

    /// <summary>
    /// The purchasable flag is not set here, so it stays false until UpdateState is called.
    /// </summary>
    public ChargeGoldModel()
    {
        this.gold = 0;
        this.addedgold = 0;
        this.limit = 0;
        this.isHot = 0;
        this.icon = string.Empty;
        this.payId = 0;
    }
}

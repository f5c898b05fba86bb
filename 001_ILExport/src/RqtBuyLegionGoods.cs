/*
 * Buys one legion-shop item by its sid over the Legion channel; only when the server answers code
 * 0 does the client grant the goods and show a translated tip in yellow.
 */
using Core;

/// <summary>
/// 购买军团商品<para />
/// request:商品sid(ushort)<para />
/// response:空
/// </summary>
public class RqtBuyLegionGoods : MyNetRequester
{
    public const byte TYPE = 31;
    protected LegionGoods _goods;

    public RqtBuyLegionGoods(LegionGoods goods)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _goods = goods;
    }

    protected override void Encode(ByteArray data)
    {
        // The sid is the whole request body; no count is written.
        data.WriteUInt16(_goods.Sid);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            _goods.UnpackGoods();
            TipsCoontrol.Show(Language.Trans("##1201"), ColorCC.YELLOW);
        }
        return null;
    }
}

using Core;

/// <summary>
/// Buys goods of the sub-gold market, which counts against the goods' buy limit.<para />
/// request: goods sid(u16), count(i32)<para />
/// response: code
/// </summary>
public class RqtBuySubGoldGoods : MyNetRequester
{
    public const byte TYPE = 4;

    private SubGoldGoods _goods;
    private int _count;

    public RqtBuySubGoldGoods(SubGoldGoods goods, int count) : base(NetChannels.Market, NetConnectName.Default)
    {
        _goods = goods;
        _count = count;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_goods.Sid);
        data.WriteInt32(_count);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            _goods.UnpackGoods(_count);
            _goods.SetBuyCount(_count);
        }
        return null;
    }
}

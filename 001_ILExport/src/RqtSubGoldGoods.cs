using Core;

/// <summary>
/// 代币商店的商品<para />
/// response: code, goods list (as SubGoldManager.DecodeSubGoldGoodsList reads it)
/// </summary>
public class RqtSubGoldGoods : MyNetRequester
{
    public const byte TYPE = 3;

    public RqtSubGoldGoods() : base(NetChannels.Market, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            SubGoldManager.Instance.DecodeSubGoldGoodsList(data);
        }
        return null;
    }
}

/*
 * Asks the legion channel for the legion store's goods; on a zero result code the legion manager
 * decodes the goods list straight from the reply, and nothing is returned.
 */
using Core;

/// <summary>
/// 军团商店<para />
/// request:空<para />
/// response:数量(byte)+商品...
/// </summary>
public class RqtGetLegionStoreInfo : MyNetRequester
{
    public const byte TYPE = 30;

    public RqtGetLegionStoreInfo()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.LegionMgr.DecodeSotreGoodsList(data);
        }
        return null;
    }
}

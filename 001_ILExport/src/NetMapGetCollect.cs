using Core;

/// <summary>
/// 收藏列表: asks for the player's map bookmarks.<para />
/// request: (nothing)<para />
/// response: code, bookmarks (as MapCollectManager.ReadByte)
/// </summary>
public class NetMapGetCollect : MyNetRequester
{
    public const byte TYPE = 9;

    public NetMapGetCollect() : base(NetChannels.Maps, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            MapCollectManager.Instance.ReadByte(data);
        }
        return null;
    }
}

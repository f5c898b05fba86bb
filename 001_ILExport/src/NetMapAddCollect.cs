using Core;

/// <summary>
/// 添加收藏: saves a map bookmark.<para />
/// request: x(ushort), y(ushort), type(byte), name(string)<para />
/// response: code
/// </summary>
public class NetMapAddCollect : MyNetRequester
{
    public const byte TYPE = 10;

    private MapCollectInfo info;

    public NetMapAddCollect(MapCollectInfo info) : base(NetChannels.Maps, NetConnectName.Default)
    {
        this.info = info;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(info.X);
        data.WriteUInt16(info.Y);
        data.WriteUInt8(info.Type);
        data.WriteUTF8(info.Name);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        // The local bookmark list changes only on success.
        if (_code == 0)
        {
            MapCollectManager.Instance.UpdateCollect(info);
        }
        return null;
    }
}

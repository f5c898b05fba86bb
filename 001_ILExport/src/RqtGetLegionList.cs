/*
 * Pages through the legion list: start and count are sent, and on code 0 the legion manager
 * decodes the returned page.
 */
using Core;

/// <summary>
/// 军团列表<para />
/// request:开始位置(int),数量(int)<para />
/// response:军团数量(short)+军团...
/// </summary>
public class RqtGetLegionList : MyNetRequester
{
    public const byte TYPE = 1;
    protected int _start;
    protected int _count;

    public RqtGetLegionList(int start, int count)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _start = start;
        _count = count;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_start);
        data.WriteInt32(_count);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The start offset sent in the request is handed to the decoder too, e.g. a request
            // for start 20, count 10 is decoded with start 20.
            Player.Instance.LegionMgr.DecodeLegionList(data, _start);
        }
        return null;
    }
}

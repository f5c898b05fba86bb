/*
 * Searches legions by name for a window of results set by start and count; on code 0 the legion
 * manager decodes the list.
 */
using Core;

/// <summary>
/// 按名字查找军团<para />
/// request:名字(string),开始位置(int),数量(int)<para />
/// response:军团数量(short)+军团...
/// </summary>
public class RqtSearchLegion : MyNetRequester
{
    public const byte TYPE = 3;
    protected string _name;
    protected int _start;
    protected int _count;

    public RqtSearchLegion(string name, int start, int count)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _name = name;
        _start = start;
        _count = count;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUTF8(_name);
        data.WriteInt32(_start);
        data.WriteInt32(_count);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // The reply holds a count and the legions, so the start offset is supplied from the
            // request.
            Player.Instance.LegionMgr.DecodeSearchLegionList(data, _start);
        }
        return null;
    }
}

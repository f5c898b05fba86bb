/*
 * Requests the member list of a given legion by id; on code 0 that same Legion object decodes the
 * members in place, and LegionInfo hands it to whoever handles the response.
 */
using Core;

/// <summary>
/// 军团成员列表<para />
/// request:军团id(int)<para />
/// response:成员数量(ushort)+成员上限(ushort)+成员...
/// </summary>
public class RqtGetLegionMemberList : MyNetRequester
{
    public const byte TYPE = 6;
    protected Legion _legion;

    /// <summary>
    /// 请求的军团，成员列表已更新
    /// </summary>
    public Legion LegionInfo { get { return _legion; } }

    public RqtGetLegionMemberList(Legion legion)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _legion = legion;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_legion.Id);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            _legion.DecodeMemberList(data);
        }
        // A MyErrResponse holding the code is returned on every outcome, including 0.
        return new MyErrResponse(this, _code);
    }
}

/*
 * Toggles the legion's recruiting state; the request is empty and the server decides the new
 * state, which is read as a byte and stored on LegionSelf.
 */
using Core;

/// <summary>
/// 切换军团招募状态<para />
/// request:空<para />
/// response:新的招募状态(byte)
/// </summary>
public class RqtLegionChangeRecruitState : MyNetRequester
{
    public const byte TYPE = 19;

    public RqtLegionChangeRecruitState()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.LegionMgr.Self.SetRecruitState(data.ReadUInt8());
        }
        return null;
    }
}

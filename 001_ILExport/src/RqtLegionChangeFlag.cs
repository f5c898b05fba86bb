/*
 * Changes the legion flag for a gold cost and, on success, syncs both the player's gold from the
 * reply and the flag from the request.
 */
using Core;

/// <summary>
/// 修改军团旗帜（花费金币）<para />
/// request:旗帜(int)<para />
/// response:玩家金币(int)
/// </summary>
public class RqtLegionChangeFlag : MyNetRequester
{
    public const byte TYPE = 17;
    protected int _flag;

    public RqtLegionChangeFlag(int flag)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _flag = flag;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_flag);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player.Instance.SetGold(data.ReadInt32());
            // The new flag is not in the reply; the value that was sent is applied locally.
            Player.Instance.LegionMgr.Self.SetFlag(_flag);
        }
        return null;
    }
}

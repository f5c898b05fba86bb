/*
 * Joins a legion the server picks; on code 0 the reply's gold replaces the player's gold, and the
 * legion is decoded into the record from CreateSelf with post Member before the join event goes
 * out.
 */
using Core;

/// <summary>
/// 快速加入军团（首次加入有金币奖励）<para />
/// request:空<para />
/// response:玩家金币(int)+加入的军团
/// </summary>
public class RqtQuicklyJionLegion : MyNetRequester
{
    public const byte TYPE = 5;

    public RqtQuicklyJionLegion()
        : base(NetChannels.Legion, NetConnectName.Default)
    {
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            Player p = Player.Instance;
            p.SetGold(data.ReadInt32());
            // 职位先于加入的通知设置，收到通知的界面要读取职位的权限
            p.LegionMgr.CreateSelf().Decode(data).SelfMemberInfo.SetPost(LegionPost.Value.Member);
            CMDCenter.DispatchCmd(CMDDef.Legion_Joined_Legion);
        }
        return null;
    }
}

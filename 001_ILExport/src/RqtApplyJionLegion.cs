/*
 * Sends the id of the legion to apply to. When the reply says the player joined directly, the
 * player's own legion is built from the rest of the reply, the player is set as a plain member and
 * the join is announced.
 */
using Core;

/// <summary>
/// 申请加入军团<para />
/// request:军团id(int)<para />
/// response:是否直接加入(bool)，直接加入时为加入的军团
/// </summary>
public class RqtApplyJionLegion : MyNetRequester
{
    public const byte TYPE = 4;
    protected int _legionID;

    public int LegionID { get { return _legionID; } }

    public RqtApplyJionLegion(int legionID)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _legionID = legionID;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_legionID);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        // 军团招募开启时直接加入，否则只是提交了申请
        if (_code == 0 && data.ReadBoolean())
        {
            // 职位先于加入的通知设置，收到通知的界面要读取职位的权限
            Player.Instance.LegionMgr.CreateSelf().Decode(data).SelfMemberInfo.SetPost(LegionPost.Value.Member);
            CMDCenter.DispatchCmd(CMDDef.Legion_Joined_Legion);
        }
        // Built for every reply, including code 0.
        return new MyErrResponse(this, _code);
    }
}

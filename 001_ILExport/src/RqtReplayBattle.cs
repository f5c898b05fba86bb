/*
 * Asks the server for the data of the battle recorded in a battle mail and, on code 0, passes the
 * reply to BattleManager to enter that battle.
 */
using Core;

/// <summary>
/// 回放战报中的战斗<para />
/// request: 来源玩家id(int，自己的战斗为 0), 邮件id(int)<para />
/// response: code, 战斗数据（同 BattleManager.EnterBattle）
/// </summary>
public class RqtReplayBattle : MyNetRequester
{
    public const byte TYPE = 12;

    private int sourceID;
    private int mailID;

    public RqtReplayBattle(BattleMail mail) : this(0, mail)
    {
    }

    public RqtReplayBattle(int sourceID, BattleMail mail) : base(NetChannels.Mail)
    {
        this.sourceID = sourceID;
        // Only the mail's id is kept, so the mail object is not referenced after construction.
        this.mailID = mail.ID;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(sourceID);
        data.WriteInt32(mailID);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            BattleManager.Instance.EnterBattle(data);
        }
        return null;
    }
}

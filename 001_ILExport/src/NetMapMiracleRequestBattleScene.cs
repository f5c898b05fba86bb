using Core;

/// <summary>
/// 奇迹战斗回放: asks for one battle of a landmark's war log and plays it.<para />
/// request: miracle sid(byte), battle id(int)<para />
/// response: code, battle data (as BattleManager.EnterBattle)
/// </summary>
public class NetMapMiracleRequestBattleScene : MyNetRequester
{
    public const byte TYPE = 10;

    private byte sid;
    private int battleId;

    public NetMapMiracleRequestBattleScene(byte sid, int battleId) : base(NetChannels.Miracle, NetConnectName.Default)
    {
        this.sid = sid;
        this.battleId = battleId;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt8(sid);
        data.WriteInt32(battleId);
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

using Core;

/// <summary>
/// Unlocks a soldier type for recruiting, paying its unlock condition; with useCoin the missing
/// part is paid in coin.<para />
/// request: soldier sid(u16), use coin(bool)<para />
/// response: code, gold(i32) only when useCoin
/// </summary>
public class RqtUnlockSoldier : MyNetRequester
{
    public const byte TYPE = 7;

    private Soldier _soldier;
    private bool _useCoin;

    public RqtUnlockSoldier(Soldier soldier, bool useCoin) : base(NetChannels.Army, NetConnectName.Default)
    {
        _soldier = soldier;
        _useCoin = useCoin;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_soldier.Sid);
        data.WriteBoolean(_useCoin);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            if (_useCoin)
            {
                Player.Instance.SetGold(data.ReadInt32());
            }
            _soldier.GetUnlockCondition().ExcuCondition();
            Player.Instance.BattalionMgr.UnlockSoldier(_soldier.Sid);
        }
        return null;
    }
}

using Core;

/// <summary>
/// Speeds up the running time mission with one speed-up prop, bought with coin when useCoin is set.<para />
/// request: mission sid(u16), prop sid(u16), use coin(bool)<para />
/// response: code, gold(i32) only when useCoin, completion time(i32)
/// </summary>
public class RqtAccelerateTimeMission : MyNetRequester
{
    public const byte TYPE = 4;

    private MissionTimeQueue _queue;
    private Prop _prop;
    private bool _useCoin;

    public MissionTimeQueue MissionQueue
    {
        get { return _queue; }
    }

    public RqtAccelerateTimeMission(MissionTimeQueue queue, Prop prop, bool useCoin) : base(NetChannels.TimeMission)
    {
        _queue = queue;
        _prop = prop;
        _useCoin = useCoin;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_queue.Mission.Sid);
        data.WriteUInt16(_prop.Sid);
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
            else
            {
                Player.Instance.PropMgr.UpdateProp(_prop.Sid, -1);
            }
            // Reads the new completion time into the mission, which moves its queue too.
            Player.Instance.MissionMgr.GetTimePage(_queue.Mission.Type).StartTimeMission(_queue.Mission.Sid, data);
        }
        return null;
    }
}

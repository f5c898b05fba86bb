/*
 * Fetches a legion's summary by id and exposes the decoded result through LegionData after a
 * zero-code reply.
 */
using Core;

public class RqtGetLegion : MyNetRequester
{
    public const byte TYPE = 41;

    public Legion LegionData
    {
        set { _legion = value; }
        get { return _legion; }
    }

    private Legion _legion;

    private int _legionId;
    public RqtGetLegion(int id)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _legionId = id;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(_legionId);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            LegionSelf self = Player.Instance.LegionMgr.Self;
            // When the id matches the player's own legion, the reply is decoded through that
            // existing LegionSelf; any other id decodes into a new Legion. On a non-zero code,
            // LegionData is left as it was.
            if (self != null && self.Id == _legionId)
            {
                LegionData = self.DecodeSample(data);
            }
            else
            {
                LegionData = new Legion().DecodeSample(data);
            }
        }
        return null;
    }
}

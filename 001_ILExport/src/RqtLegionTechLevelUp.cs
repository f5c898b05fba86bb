/*
 * Levels up one legion tech and, on success, updates the tech points and the tech's new level from
 * the reply.
 */
using Core;

/// <summary>
/// 军团科技升级<para />
/// request:科技sid(ushort)<para />
/// response:科技点(int)+科技sid(ushort)+等级(byte)
/// </summary>
public class RqtLegionTechLevelUp : MyNetRequester
{
    public const byte TYPE = 23;
    protected ushort _techID;

    public ushort TechID { get { return _techID; } }

    public RqtLegionTechLevelUp(ushort techID)
        : base(NetChannels.Legion, NetConnectName.Default)
    {
        _techID = techID;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteUInt16(_techID);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            LegionTechManager techMgr = Player.Instance.LegionMgr.Self.TechMgr;
            techMgr.SetTechPoint(data.ReadInt32());
            // UpdateTech reads the sid and level that follow the points, so SetTechPoint must
            // consume the int first.
            techMgr.UpdateTech(data);
        }
        return null;
    }
}

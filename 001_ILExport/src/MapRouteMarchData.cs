/*
 * March route that sets its type to MARCH and reads formation id, hero sid and army info after the
 * base route fields.
 */
using Core;

public class MapRouteMarchData : MapRouteDataBase
{
    byte formationId;
    ushort heroSid;
    int armyInfo;
    public MapRouteMarchData()
    {
        routeType = RouteTypeEnum.MARCH;
    }

    /// <summary>
    /// These three fields follow the base fields in the stream: one byte, one ushort, then one int.
    /// </summary>
    public override void ReadByte(ByteArray data)
    {
        base.ReadByte(data);
        formationId = data.ReadUInt8();
        heroSid = data.ReadUInt16();
        armyInfo = data.ReadInt32();
    }

    public ushort HeroSid
    {
        get
        {
            return heroSid;
        }
    }
    public byte FormationId
    {
        get
        {
            return formationId;
        }
    }
}

/*
 * Transport route that sets its type to TRANSPORT and reads one extra byte as the transport kind.
 */
using Core;

public class MapRouteTransportData : MapRouteDataBase
{
    //transtype
    public enum TransTypeEnum : int
    {
        Resoure,//资源
        Force,//军队
    }

    TransTypeEnum transType;

    public MapRouteTransportData()
    {
        routeType = RouteTypeEnum.TRANSPORT;
    }

    public override void ReadByte(ByteArray data)
    {
        base.ReadByte(data);
        // The byte is cast directly to the enum: 0 is Resoure and 1 is Force.
        transType = (TransTypeEnum)data.ReadUInt8();
    }

    public TransTypeEnum TransType
    {
        get
        {
            return transType;
        }
    }
}

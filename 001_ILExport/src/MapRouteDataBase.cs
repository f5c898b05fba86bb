/*
 * Map route that, after the base read, builds one long key from Id, route type and SourceId.
 */
using Core;

public class MapRouteDataBase : RouteDataBase
{
    public override void ReadByte(ByteArray data)
    {
        base.ReadByte(data);
        // Example: Id 3, type 2, SourceId 45 gives 30000000000 + 2000000000 + 45 = 32000000045.
        onlyId = this.Id * 10000000000L + ((byte)(sbyte)(this.routeType)) * 1000000000L + this.SourceId;
    }

    long onlyId;

    public virtual void Update(int endTime, ushort speed, int legionId, StatusEnum status)
    {
        this.legionId = legionId;
        UpdateEndTime(endTime);
        SetSpeed(speed);
        this.status = status;
    }

    public long OnlyId
    {
        get
        {
            return onlyId;
        }
    }
}

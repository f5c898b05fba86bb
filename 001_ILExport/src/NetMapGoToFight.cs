/*
 * Sends a Map-channel request, TYPE 5, to attack a map target, writing the target's X, Y and
 * TargetId and then a troop id byte. On success it reads the response in a fixed order: battalion
 * reset data, troop data, a march record, a ride flag and, only when that flag is set, two Int32
 * values. Between those reads it applies side effects that depend on the target type. It ends by
 * dispatching Map_Net_GoToFight with the original map data. Non-zero result codes return null
 * without logging.
 */
using System;
using UnityEngine;
using Core;

public class NetMapGoToFight : MyNetRequester
{
    public const byte TYPE = 5;
    private MapDataBase mapdata;

    private byte troopsId; //军队id

    public NetMapGoToFight(MapDataBase data, byte troopsId) :
        base(NetChannels.Maps, NetConnectName.Default)
    {
        this.mapdata = data;
        this.troopsId = troopsId;
    }

    protected override void Encode(ByteArray data)
    {
        data.WriteInt32(mapdata.X);
        data.WriteInt32(mapdata.Y);
        data.WriteInt32(mapdata.TargetId);
        data.WriteUInt8(troopsId);
    }

    protected override INetResponse Decode(ByteArray data)
    {
        base.Decode(data);
        if (_code == 0)
        {
            // These two reads consume the start of the payload, before the march record.
            // Reordering them would shift every later read.
            Player.Instance.BattalionMgr.ResetBytesRead(data);
            Player.Instance.BattalionMgr.UpdateTroopBytesRead(data);
            if (mapdata.DataType == MapDataBase.MapDataType.NPC)
            {
                // The cast assumes NPC-type data is a MapDataNpc. A world boss sets
                // WORLDBOSS_COOLTIME to ServerUTC plus 300, so 1000 becomes 1300. Any other NPC
                // deducts 5 action points.
                if ((mapdata as MapDataNpc).IsWorldBoss())
                {
                    Player.Instance.MainState.SetState(MainStateEnum.WORLDBOSS_COOLTIME, ServerDateSync.Instance.ServerUTC + 300);
                }
                else
                {
                    Player.Instance.AddActionPoint(-5);
                }

            }

            PlayerRouteMarchData marchdata = new PlayerRouteMarchData();
            marchdata.ReadByte(data);
            Player.Instance.RouteGroup.GetRouteManagerByType(RouteDataBase.RouteTypeEnum.MARCH).UpdateMarch(marchdata);
            // Links the sent troop to the new march by storing the march id as its QueueID.
            Player.Instance.BattalionMgr.GetNormalizeTroops(troopsId).QueueID = marchdata.Id;
            if (mapdata.DataType == MapDataBase.MapDataType.Special)
            {
                MapDataSpecial mapDataSpecial = mapdata as MapDataSpecial;
                // Only Hole specials increment the hold attack count for the target id.
                if (mapDataSpecial.Type == MapDataSpecial.MapSpecialType.Hole)
                {
                    MapSpecialManager.Instance.AddHoldAttackCount(mapDataSpecial.TargetId);
                }
            }

            bool isRide = data.ReadBoolean();

            if (isRide)
            {

                // These two Int32 values exist only when the ride flag is true. They update buff
                // sids 1 and 60 in that order.
                var dayRideCount = data.ReadInt32();
                var giveProtectTime = data.ReadInt32();
                Player.Instance.BaseGainMgr.UpdateUserBuffBySid(1, dayRideCount);
                Player.Instance.BaseGainMgr.UpdateUserBuffBySid(60, giveProtectTime);
            }

            CMDCenter.DispatchCmd(CMDDef.Map_Net_GoToFight, mapdata);
        }
        return null;
    }
}

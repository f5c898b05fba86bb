/*
 * Holds one building upgrade timer on top of TimeQueue, recording which building it upgrades,
 * whether time help was requested, and its queue slot. Three readers parse different packet
 * layouts, and each fills TotalTime from the building's current level-up time. GetAccelerateCoin
 * prices finishing the upgrade early.
 */
using Core;
using UnityEngine;

public class BuildingBuildInfo : TimeQueue
{
    ushort buildingId;
    public ushort BuildingId { private set { buildingId = value; } get { return buildingId; } }

    protected bool _isAlreadyRequestTimeHelp;
    public bool IsAlreadyRequestTimeHeop { get { return _isAlreadyRequestTimeHelp; } }

    public BuildingBuildInfo(ushort buildingId = 0)
    {
        _isAlreadyRequestTimeHelp = false;
        this.BuildingId = buildingId;
    }
    public BuildingBuildInfo SetIsAlreadyRequestTimeHeop(bool value)
    {
        _isAlreadyRequestTimeHelp = value;
        return this;
    }

    public BuildingBuildInfo BytesRead(ByteArray data, ushort buildingId)
    {
        // Layout: Id, then CompleteTime. The building id is passed in, the help flag is reset, and
        // the building must exist for TotalTime to be read.
        Id = data.ReadInt32();
        CompleteTime = data.ReadInt32();
        BuildingId = buildingId;
        _isAlreadyRequestTimeHelp = false;
        TotalTime = Player.Instance.City.GetBuilding(BuildingId).GetLevelUpTime();
        return this;
    }

    public BuildingBuildInfo InitBytesRead(ByteArray data)
    {
        // Layout: Id, CompleteTime, building id as an Int32 narrowed to ushort, help flag, queue
        // byte. If no building is found, TotalTime stays unchanged.
        Id = data.ReadInt32();
        CompleteTime = data.ReadInt32();
        BuildingId = (ushort)data.ReadInt32();
        _isAlreadyRequestTimeHelp = data.ReadBoolean();
        QueueID = data.ReadUInt8();
        Debug.LogFormat("队列 id 为{0}", QueueID);
        Building d = Player.Instance.City.GetBuilding(BuildingId);
        if (d != null)
        {
            TotalTime = d.GetLevelUpTime();
        }
        return this;
    }

    // 下一个队列信息
    public BuildingBuildInfo InitBytesRead2(ByteArray data)
    {
        // Same layout as InitBytesRead without the help flag and queue byte, so both of those keep
        // their current values.
        Id = data.ReadInt32();
        CompleteTime = data.ReadInt32();
        BuildingId = (ushort)data.ReadInt32();
        Building d = Player.Instance.City.GetBuilding(BuildingId);
        if (d != null)
        {
            TotalTime = d.GetLevelUpTime();
        }
        return this;
    }

    override public int GetAccelerateCoin()
    {
        int freeBuild = Player.Instance.GetFreeBuildTime();
        int time = GetRemainingtime();
        // Time within the player's free build time costs nothing. Beyond it, only the excess is
        // priced, with a minimum of 1 coin.
        if (time <= freeBuild)
        {
            return 0;
        }

        int coin = (int)CalculationTime2Coin(time - freeBuild);
        coin = coin < 1 ? 1 : coin;

        return coin;
    }

}

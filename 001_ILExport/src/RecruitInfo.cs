/*
 * Describes one soldier recruit batch: its building, soldier sid, count, and timing from
 * TimeQueue. Setting SoldierSid loads that soldier's recruit condition. The indexer multiplies
 * that condition by Count to give the wood, iron and silver costs at indexes 1 to 3. SourceReached
 * and GetCoinCost compare those costs with the player's resources at the same indexes.
 */
using Core;

public class RecruitInfo : TimeQueue
{
    ushort buildingId;
    public ushort BuildingId { set { buildingId = value; } get { return buildingId; } }

    int count;
    public int Count { set { count = value; } get { return count; } }

    ushort m_soldierSid;
    public ushort SoldierSid
    {
        // SoldierSid must be set before the indexer is read, because condition is filled only
        // here.
        set { m_soldierSid = value; condition = BaseConfig<Soldier, SoldierFactory>.GetConfig(SoldierSid).GetRecruitCondition(); }
        get { return m_soldierSid; }
    }

    SoldierCondition condition;
    public int this[int index]
    {
        get
        {
            switch (index)
            {
                // For example, wood of 10 per soldier with Count 50 gives 500. Any other index
                // gives 0.
                case 1: return condition.wood * Count;
                case 2: return condition.iron * Count;
                case 3: return condition.silver * Count;
            }
            return 0;
        }
    }

    public bool ISComplete()
    {
        return ServerDateSync.Instance.ServerUTC >= CompleteTime;
    }

    public bool IsTraining()
    {
        // A CompleteTime of 0 or less marks a batch that is not training.
        return CompleteTime > 0;
    }

    public int GetImmediateCoin()
    {
        // The instant price adds the coin value of the full TotalTime to the coin value of the
        // missing resources.
        int ret = (int)(CalculationTime2Coin(TotalTime) + GetCoinCost());
        return ret;
    }

    public bool SourceReached()
    {
        Player player = Player.Instance;
        for (int i = 1; i < 4; i++)
            if (player[i] < this[i]) return false;

        return true;
    }

    float GetCoinCost()
    {
        Player player = Player.Instance;
        // A difference goes negative when the player holds more than needed, and it is passed on
        // unchanged.
        return Condition.CalculationSource2Coin(this[1] - player[1], this[2] - player[2], this[3] - player[3]);
    }

    public RecruitInfo BytesRead(ByteArray data, RecruitInfo info)
    {
        Id = data.ReadInt32();
        CompleteTime = data.ReadInt32();
        // Only Id and CompleteTime come from the packet. The rest is copied from the given request
        // info.
        SoldierSid = info.SoldierSid;
        Count = info.Count;
        BuildingId = info.BuildingId;

        TotalTime = BaseConfig<Soldier, SoldierFactory>.GetConfig(SoldierSid).GetRecruitTime(Count);
        return this;
    }

    public RecruitInfo BytesRead(ByteArray data)
    {
        Id = data.ReadInt32();
        CompleteTime = data.ReadInt32();
        BuildingId = data.ReadUInt16();
        SoldierSid = data.ReadUInt16();
        Count = data.ReadInt16();
        // This trailing byte is read and dropped so the stream stays aligned.
        data.ReadUInt8();

        TotalTime = BaseConfig<Soldier, SoldierFactory>.GetConfig(SoldierSid).GetRecruitTime(Count);
        return this;
    }
}

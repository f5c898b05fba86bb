/*
 * Parses one award tier from a ByteArray in a fixed order. The order is a type byte, three
 * integral thresholds, three award sids, one sid per slot of the personal or legion rank table,
 * then the minimum and maximum fight. Rank slots whose sid is 0 are skipped with a warning. As a
 * result RankAwards can be shorter than its rank table, and FirstAward is then the first rank that
 * has an award. Integrals and ToString read back the integral list built here.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;

public class FixedAwardData
{
    public const byte PERSONAL = 0;         // 个人
    public const byte LEGION = 1;           // 军团
    
    public const int STAGE = 3;             // 积分，冲榜阶段段数

    private byte type;                                     // 个人 or 军团
    private List<Pair<int, AwardData>> integralAwards;     // 积分奖励
    private List<Pair<int, AwardData>> rankAwards;         // 排名奖励
    private int minFight;                                  // 最小战力
    private int maxFight;                                  // 最大战力

    public List<Pair<int, AwardData>> IntegralAwards
    {
        get { return integralAwards; }
        private set { integralAwards = value; }
    }

    public List<Pair<int, AwardData>> RankAwards
    {
        get { return rankAwards; }
        private set { rankAwards = value; }
    }

    public int MinFight
    {
        get { return minFight; }
        private set { minFight = value; }
    }

    public int MaxFight
    {
        get { return maxFight; }
        private set { maxFight = value; }
    }

    public AwardData FirstAward
    {
        get { return RankAwards[0].Value; }
    }

    /// <summary>
    /// These are the rank cutoffs. Each rank sid read from the stream is paired with the cutoff at
    /// the same position.
    /// </summary>
    static int[] personalRanks = new int[] { 1, 2, 3, 10, 20, 50, 100 };
    static int[] legionRanks = new int[] { 1, 2, 3, 10, 20, 30 };

    public int[] Integrals
    {
        get
        {
            // The thresholds are returned in stream order. For example, entries keyed 100, 200 and
            // 300 give [100, 200, 300].
            int[] integrals = new int[IntegralAwards.Count];
            for (int i = 0; i < integrals.Length; i++)
            {
                integrals[i] = IntegralAwards[i].Key;
            }
            return integrals;
        }
    }

    public FixedAwardData(ByteArray data)
    {
        type = PERSONAL;
        // The byte read from the stream replaces the PERSONAL default.
        type = data.ReadUInt8();

        integralAwards = new List<Pair<int, AwardData>>(STAGE);
        for (int i = 0; i < STAGE; i++)
        {
            // The thresholds are created with null awards first, because the stream holds all
            // three thresholds before the three award sids. The next loop fills the awards in by
            // index.
            integralAwards.Add(new Pair<int,AwardData>(data.ReadInt32(), null));     // integral
        }

        //awards
        for (int i = 0; i < STAGE; i++)
        {
            integralAwards[i].Value = AwardData.CreateEntity(data.ReadUInt16());
        }
        
        //ranks
        if(type == PERSONAL)
        {
            rankAwards = new List<Pair<int, AwardData>>(personalRanks.Length);
            foreach(int rank in personalRanks)
            {
                ushort sid = data.ReadUInt16();
                // A zero sid is still consumed from the stream. Only the pair is left out, so the
                // later reads stay aligned.
                if (sid != 0)
                {
                    AwardData awardData = AwardData.CreateEntity(sid);
                    rankAwards.Add(new Pair<int, AwardData>(rank, awardData));
                }
                else
                {
                    Debug.LogWarningFormat("读取sid出错：{0}", sid);
                }
            }
        }
        else
        {
            rankAwards = new List<Pair<int, AwardData>>(legionRanks.Length);
            foreach (int rank in legionRanks)
            {
                ushort sid = data.ReadUInt16();
                if(sid != 0)
                {
                    AwardData awardData = AwardData.CreateEntity(sid);
                    rankAwards.Add(new Pair<int, AwardData>(rank, awardData));
                }
                else
                {
                    Debug.LogWarningFormat("读取sid出错：{0}", sid);
                }
            }
        }
        

        //power
        MinFight = data.ReadInt32();
        MaxFight = data.ReadInt32();
    }

    public static int GetMaxRank(byte type)
    {
        // Only type 2 returns the last legion rank, 30; every other value returns the last
        // personal rank, 100.
        return type == 2 ? legionRanks[legionRanks.Length - 1]: personalRanks[personalRanks.Length - 1];
    }

    public override string ToString()
    {
        return string.Format("战力区间：{0} -- {1},积分：{2}，{3}，{4}，对应奖励sid：{5}，{6}，{7}", 
            MinFight, MaxFight, IntegralAwards[0].Key, IntegralAwards[1].Key, IntegralAwards[2].Key,
            IntegralAwards[0].Value.Sid, IntegralAwards[1].Value.Sid, IntegralAwards[2].Value.Sid
            );
    }
}

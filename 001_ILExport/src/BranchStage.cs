/*
 * Loads a ranked stage activity made of several timed stages, each with its own targets, plus rank
 * awards and ranking results. Init turns configured stage texts, target ids and award ids into
 * lookup dictionaries. ReadByte then reads the stage list from a packet, builds one
 * BranchStageModel per stage and attaches each target to the stage whose sid equals the target's
 * TaskType. Init must run before ReadByte, because ReadByte reads stageDescDict, taskDict and
 * descDict. RefreshRank and RefreshHistoryRank read separate ranking packets, and GetCurrentModel
 * picks which stage to show.
 */
using System;
using System.Collections.Generic;

public class BranchStage : ActivityType
{
    /// <summary>
    /// Holds alternating stage id and text key items, so it needs an even item count; for example
    /// "3,a,4,b" gives {3: Trans("##a"), 4: Trans("##b")}.
    /// </summary>
    private readonly string stageDesc;//阶段id,描述
    private readonly ushort[] targets;//阶段数值目标
    private readonly ushort[] ranks;//排名奖励

    private Dictionary<int, string> stageDescDict;
    private Dictionary<ushort, BranchStageIntegralTaskTarget> taskDict;
    private Dictionary<ushort, BranchStageIntegralDescTarget> descDict;
    private Dictionary<int, BranchStageModel> datas;

    private Dictionary<byte, List<ActivityRankAward>> rankAwards;//排名数据

    private List<Core.Pair<int, List<RankData>>> historyRank; //历史排名

    public Dictionary<int, BranchStageModel> Datas
    {
        get
        {
            // Hands out a new dictionary, so callers cannot add or remove stages, but they share
            // the same model objects; before ReadByte, datas is null and this constructor throws
            // ArgumentNullException.
            return new Dictionary<int, BranchStageModel>(datas);
        }
    }

    public override void Init()
    {
        base.Init();

        string[] s = stageDesc.Split(new char[] { ',' });

        stageDescDict = new Dictionary<int, string>();

        // Steps by two so that s[i] is the id and s[i + 1] its text key.
        for (int i = 0; i < s.Length; i = i + 2)
        {
            stageDescDict.Add(int.Parse(s[i]), Core.Language.Trans("##" + s[i + 1]));
        }

        taskDict = new Dictionary<ushort, BranchStageIntegralTaskTarget>();
        descDict = new Dictionary<ushort, BranchStageIntegralDescTarget>();

        // Any target that is not a task target is stored as a desc target; a repeated sid makes
        // Add throw.
        foreach (ushort sid in targets)
        {
            ActivityTarget target = Core.BaseConfig<ActivityTarget, ActivityTargetFactory>.CreateEntity(sid);

            if (target is BranchStageIntegralTaskTarget)
            {
                taskDict.Add(sid, target as BranchStageIntegralTaskTarget);
            }
            else
            {
                descDict.Add(sid, target as BranchStageIntegralDescTarget);
            }
        }

        // Rank awards are optional; when ranks is null, rankAwards stays null and GetRankAwards
        // returns null for every type.
        if (ranks != null)
        {
            rankAwards = new Dictionary<byte, List<ActivityRankAward>>();

            foreach (ushort sid in ranks)
            {
                ActivityRankAward config = Core.BaseConfig<RankAward, RankAwardFactory>.CreateEntity<ActivityRankAward>(sid);

                if (!rankAwards.ContainsKey(config.TaskType))
                {
                    rankAwards.Add(config.TaskType, new List<ActivityRankAward>());
                }
                rankAwards[config.TaskType].Add(config);
            }
        }
    }

    public List<Core.Pair<int, List<RankData>>> HistoryRank
    {
        get
        {
            return historyRank == null ? null : new List<Core.Pair<int, List<RankData>>>(historyRank);
        }
    }

    public void RefreshHistoryRank(Core.ByteArray data)
    {
        // Packet layout: an entry count byte, then for each entry a stage byte, a record count
        // byte and that many RankData records.
        int hisCount = data.ReadUInt8();
        historyRank = new List<Core.Pair<int, List<RankData>>>();
        for (int j = 0; j < hisCount; j++)
        {
            int stage = data.ReadUInt8();
            int count = data.ReadUInt8();
            var rankDataList = new List<RankData>(count);
            // The list is added before it is filled, and it fills through the same reference.
            historyRank.Add(new Core.Pair<int, List<RankData>>(stage, rankDataList));

            for (int i = 0; i < count; i++)
            {
                rankDataList.Add(new RankData().ReadByte(data));
            }
        }
    }

    private int totalRank;
    public int TotalRank
    {
        get
        {
            return totalRank;
        }
        private set
        {
            totalRank = value;
        }
    }

    private int stageRank;
    public int StageRank
    {
        get
        {
            return stageRank;
        }
        private set
        {
            stageRank = value;
        }
    }

    private int integral;
    public int Integral
    {
        get
        {
            return integral;
        }
        private set
        {
            integral = value;
        }
    }

    public void RefreshRank(Core.ByteArray data)
    {
        // Both ranks are signed bytes, followed by a 32-bit integral.
        TotalRank = data.ReadInt8();
        StageRank = data.ReadInt8();
        Integral = data.ReadInt32();

        UnityEngine.Debug.LogFormat("阶段排名：{0}，总排名：{1}，积分：{2}", StageRank, TotalRank, Integral);
    }

    public override ActivityType ReadByte(Core.ByteArray data)
    {
        StartTime = data.ReadInt32();
        EndTime = data.ReadInt32();

        // Stage entries are keyed by stageSid, not by stage number; a repeated sid makes Add
        // throw.
        int size = data.ReadUInt8();

        datas = new Dictionary<int, BranchStageModel>(size);

        for (int i = 0; i < size; i++)
        {
            int stage = data.ReadUInt8();
            int stageSid = data.ReadUInt16();
            int startTime = data.ReadInt32();
            int endTime = data.ReadInt32();

            string desc;
            // A sid with no configured text leaves desc null.
            stageDescDict.TryGetValue(stageSid, out desc);

            BranchStageModel model = new BranchStageModel(stage, stageSid, desc, startTime, endTime);
            datas.Add(stageSid, model);
        }

        // Every target's TaskType must match a stage sid read above, or the indexer throws
        // KeyNotFoundException.
        foreach (BranchStageIntegralTaskTarget target in taskDict.Values)
        {
            datas[target.TaskType].AddTarget(target);
        }

        foreach (BranchStageIntegralDescTarget target in descDict.Values)
        {
            datas[target.TaskType].AddTarget(target);
        }
        
        return this;
    }

    public BranchStageModel GetCurrentModel()
    {
        List<BranchStageModel> models = new List<BranchStageModel>(datas.Values); //此处获取的datas的所有数据来自ReadByte
        // Sorts by EndTime ascending, so the first current stage in end order wins; if none is
        // current, the last stage is returned. Empty datas makes models[-1] throw.
        models.Sort((d1, d2) => d1.EndTime - d2.EndTime);

        for (int i = 0; i < models.Count; i++)
        {
            if (models[i].IsCurrent())
            {
                return models[i];
            }
        }

        return models[models.Count - 1];
    }

    public List<ActivityRankAward> GetRankAwards(byte type = 0)
    {
        if (rankAwards == null) return null;
        List<ActivityRankAward> awards;
        // Returns null when no awards exist for this type.
        rankAwards.TryGetValue(type, out awards);
        return awards;
    }

    public override ActivityTarget UpdateByte(Core.ByteArray data)
    {
        // This activity ignores update packets and always returns null.
        return null;
    }
}

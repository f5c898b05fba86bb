/*
 * Holds one achievement's config row and a player's progress on it. Init turns the stage type and
 * the level, count or custom lists into the Stages array. ReadByte then fills Stage and Value from
 * a byte stream. CurrentStage, Completed, Over, Name, Detailed and Reward all read those two
 * values together with Stages, so Init must run before any of them. Text comes from language keys
 * whose placeholder codes are filled from the current stage, and reward ids are derived from the
 * reward table and the stage index.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;

public class AchievementFactory : ConfigFactory<AchievementFactory>
{

}

public class Achievement : BaseConfig<Achievement, AchievementFactory>
{
    #region member
    protected readonly byte t_type;
    protected readonly string t_name;
    protected readonly string[] t_langProperty;
    protected readonly string t_detailed;
    protected readonly string[] t_detailedProperty;
    protected readonly int t_stageType;
    protected readonly int t_levelType;
    protected readonly int[] t_levels;
    protected readonly int[] t_counts;
    protected readonly string t_other;
    protected readonly ushort[] t_reward;

    protected int[] _levels;
    protected int[] _counts;

    /// <summary>
    /// Item is set only by the custom stage type; Level and Count are the targets, and a stage type
    /// that does not use one of them leaves it at zero.
    /// </summary>
    [System.Serializable]
    public struct StageData
    {
        public ushort Item;
        public int Level;
        public int Count;

        public StageData(ushort item, int level, int count)
        {
            Item = item;
            Level = level;
            Count = count;
        }
    }

    #endregion

    #region 数据
    public byte Type { get { return t_type; } }
    public string Name { get { return JointLang(t_name, t_langProperty); } }
    public string Detailed { get { return JointLang(t_detailed, t_detailedProperty); } }
    public List<int> Levels { get { return new List<int>(_levels); } }
    public List<int> Counts { get { return new List<int>(_counts); } }
    public AwardData Reward { get { return GetReward(Stage); } }


    /// <summary>
    /// Indexed by Level - 1 when a text placeholder is "3", so Level must be 1 to 5 in that case.
    /// </summary>
    static private string[] QualityLang = new string[] {
        "##8241",
        "##8242",
        "##8243",
        "##8244",
        "##8245"
    };

    public StageData[] Stages { get; private set; }
    public int Stage { get; private set; }
    public int Value { get; private set; }
    #endregion


    #region Init
    public override void Init()
    {
        base.Init();

        // Type 1 makes one stage per level and type 2 one per count. Type 3 makes every
        // count-level pair with counts outer, so counts [10,20] and levels [1,2] give
        // (1,10),(2,10),(1,20),(2,20). Any other type parses t_other as "item,level" pairs split
        // by '|', with Count zero.
        switch (t_stageType)
        {
            // 按等级
            case 1:
                Stages =
                    t_levels.ToArray((int level) => new StageData(0, level, 0));
                break;
            // 按数量
            case 2:
                Stages =
                    t_counts.ToArray((int count) => new StageData(0, 0, count));
                break;
            // 按等级和数量
            case 3:
                Stages = new StageData[t_counts.Length * t_levels.Length];
                int index = 0;
                foreach (int count in t_counts)
                {
                    foreach (int level in t_levels)
                    {
                        Stages[index] = new StageData(0, level, count);
                        index++;
                    }
                }
                break;
            // 自定义
            default:
                string[] strs = t_other.Split(new char[] { '|' });
                Stages = strs.ToArray((str) =>
                {
                    string[] temp = str.Split(new char[] { ',' });
                    return new StageData(ushort.Parse(temp[0]), int.Parse(temp[1]), 0);
                });
                break;
        }
    }
    #endregion

    #region 数据
    /// <summary>
    /// Type 1 compares against the stage's Level; every other type compares against its Count.
    /// </summary>
    public int GetValue()
    {
        StageData data = CurrentStage;
        if (t_stageType == 1)
            return data.Level;
        else
            return data.Count;
    }

    public bool Completed
    {
        get { return GetValue() <= Value; }
    }

    /// <summary>
    /// Stage equal to Stages.Length marks progress past the last stage; CurrentStage still returns
    /// the last stage then, so Completed checks that stage's target.
    /// </summary>
    public bool Over
    {
        get { return Stage == Stages.Length && Completed; }
    }

    public StageData CurrentStage
    {
        get
        {
            if (Stage >= Stages.Length)
            {
                return Stages[Stages.Length - 1];
            }
            return Stages[Stage];
        }
    }
    #endregion

    #region LangExtend

    /// <summary>
    /// Looks up "##" plus the key and passes up to four translated arguments. A null args array
    /// counts as none, and more than four arguments leave the result null.
    /// </summary>
    public string JointLang(string lang1, string[] args)
    {
        int paramCount = args == null ? 0 : args.Length;
        string str = null;
        switch (paramCount)
        {
            case 0:
                str = Language.Trans("##" + lang1);
                break;
            case 1:
                str = Language.Trans("##" + lang1, Trans(args[0]));
                break;
            case 2:
                str = Language.Trans("##" + lang1, Trans(args[0]), Trans(args[1]));
                break;
            case 3:
                str = Language.Trans("##" + lang1, Trans(args[0]), Trans(args[1]), Trans(args[2]));
                break;
            case 4:
                str = Language.Trans("##" + lang1, Trans(args[0]), Trans(args[1]), Trans(args[2]), Trans(args[3]));
                break;
        }
        return str;
    }

    /// <summary>
    /// Codes "1" and "2" insert the current stage's level or count, and "3" inserts the quality
    /// text for its level; any other value is itself a language key.
    /// </summary>
    private string Trans(string arg)
    {
        StageData data = CurrentStage;
        if (arg == "1")
        {
            return data.Level.ToString();
        }
        else if (arg == "2")
        {
            return data.Count.ToString();
        }
        else if (arg == "3")
        {
            return Language.Trans(QualityLang[data.Level - 1]);
        }
        else
        {
            return  Language.Trans("##" + arg);
        }
    }
    #endregion

    /// <summary>
    /// A stage at or past Stages.Length is stepped back once. With one reward entry the id is that
    /// entry plus the stage; otherwise entries cycle and stage / length is added, so rewards
    /// [100,200] and stage 3 give index 1 and id 201. The sum is cast to ushort.
    /// </summary>
    public AwardData GetReward(int stage)
    {
        int length = t_reward.Length;
        ushort id = 0;

        if (stage >= Stages.Length)
        {
            stage--;
        }

        if (length == 1)
        {
            id = (ushort)(t_reward[0] + stage);
        }
        else
        {
            int index = stage % length;
            id = (ushort)(t_reward[index] + stage / length);
        }

        return BaseConfig<AwardData, AwardFactory>.CreateEntity(id);
    }

    #region IData
    /// <summary>
    /// Reads the stage as one unsigned byte, then the value as a 32-bit int, so the stream must
    /// hold them in that order.
    /// </summary>
    public Achievement ReadByte(ByteArray data)
    {
        Stage = data.ReadUInt8();
        Value = data.ReadInt32();

        return this;
    }
    #endregion
}

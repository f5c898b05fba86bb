/*
 * Holds one chapter battle's read-only config fields together with the player's progress on it:
 * star level, open state and times played, which callers set through SetStarLevel, SetState and
 * SetTimes. Display text goes through Language.Trans. The name joins the ChapterMapData entry's
 * name with the chapter and order, and each star condition becomes one of two translated strings.
 * GetMaxSweep works out how many sweeps are allowed from the manager's action count, this battle's
 * Power cost, and either the player's elite allowance or a common-config cap for ordinary battles.
 */
using System;
using UnityEngine;
using Core;

public class ChapterBattleData : BaseConfig<ChapterBattleData, ChapterBattleDataFactory>
{
    public const byte DIFFICULTY_ORDINARY = 1;              // 普通难度
    public const byte DIFFICULTY_ELITE = 2;                 // 精英难度

    public const byte SMALL_BATTLE = 0;                     // 小关
    public const byte BIG_BATTLE = 1;                       // 大关

    public enum OpenState
    {
        Default = 0,                // 未开启，但是未到开启等级
        Open = 1,                   // 已开启，本关卡为下个未挑战的关卡
        Finish = 2,                 // 已通关，
        Show = 3,                   // 显示战斗界面
    }

    #region 配置字段
    private readonly ushort t_chapter;         // 章节
    private readonly ushort t_order;           // 序号
    private readonly string t_name;            // 名称
    private readonly byte t_defaultFinish;     // 是否默认通关
    private readonly byte t_difficulty;        // 普通难度or精英难度
    private readonly byte t_type;              // 小关or大关
    private readonly string t_dialogue;        // 剧情对话
    private readonly string t_bossHead;        // BOSS头像
    private readonly string t_battleDesc;      // 战斗描述
    private readonly string t_soldiers;        // 兵团构成
    private readonly ushort t_reward;          // 完成甲奖励
    private readonly int t_power;              // 需求体力
    private readonly int[] t_starCondition;    // 达成条件
    private readonly int[] t_position;         // 详解定位
    #endregion 配置字段

    readonly ushort nextBattle;     // 下个关卡

    private byte m_starLevel;       // 关卡星星级别
    private OpenState m_state;      // 开启状态
    private int m_times;            // 已打次数

    public ushort Chapter
    {
        get { return t_chapter; }
    }

    public ushort Order
    {
        get { return t_order; }
    }

    public string Name
    {
        // The name is looked up from the ChapterMapData config keyed by Chapter. For example,
        // chapter 3 order 2 formats the map name with 3 and 2.
        get { return Language.Trans("##8773", ChapterMapData.GetConfig(Chapter).Name, Chapter, Order); }             //"{0}{1}~{2}"
    }

    /// <summary>
    /// 是否默认通关
    /// </summary>
    public bool IsDifaultFinish
    {
        // Only the byte value 1 counts as finished by default; every other value reads as false.
        get { return t_defaultFinish == 1; }
    }

    public byte Difficulty
    {
        get { return t_difficulty; }
    }

    /// <summary>
    /// 大关 or 小关（大关是3小关的）
    /// </summary>
    public byte Type
    {
        get { return t_type; }
    }

    /// <summary>
    /// 剧情对话
    /// </summary>
    public string Dialogue
    {
        get { return t_dialogue; }
    }

    public string BossHead
    {
        get { return t_bossHead; }
    }

    public string BattleDesc
    {
        get { return Language.Trans("##" + t_battleDesc); }
    }

    public string Soldiers
    {
        get { return t_soldiers; }
    }

    public ushort Reward
    {
        get { return t_reward; }
    }

    public int Power
    {
        get { return t_power; }
    }

    public int[] Position
    {
        get { return t_position; }
    }

    public ushort NextBattle
    {
        get { return nextBattle; }
    }

    public byte StarLevel
    {
        get { return m_starLevel; }
    }

    public OpenState State
    {
        get { return m_state; }
        private set { m_state = value; }
    }

    public int Times
    {
        get { return m_times; }
        private set { m_times = value; }
    }

    public int AllTimes
    {
        // The allowance comes from the player's ChapterLevelSoloAdd property. GetMaxSweep treats a
        // negative value as no elite limit.
        get { return (int)Player.Instance.Property.GetValue(StatusPropertyType.ChapterLevelSoloAdd); }
    }


    public byte SetStarLevel(byte starLevel)
    {
        m_starLevel = starLevel;
        Debug.LogFormat("sid = {0},star = {1}", sid, starLevel);
        return m_starLevel;
    }

    public string[] GetStarDescription()
    {
        // When no star conditions are configured, the result is an empty array rather than null.
        string[] descrition = new string[t_starCondition != null ? t_starCondition.Length : 0];
        for (int i = 0; i < descrition.Length; i++)
        {
            // A condition of 0 maps to one fixed text. Any other number is passed as the argument
            // of the second text, for example 5 gives the round-count line filled with 5.
            descrition[i] = (t_starCondition[i] == 0 ? Language.Trans("##8771") :
                Language.Trans("##8772", t_starCondition[i]));       //"1.无阵亡"   "2.回合数<={0}"
        }
        return descrition;
    }

    public void SetState(OpenState state)
    {
        State = state;
    }

    public void SetTimes(int times)
    {
        Times = times;
    }

    public int GetMaxSweep()
    {
        // This is integer division, so any leftover action points are dropped. For example,
        // ActionCount 25 with Power 6 gives 4 sweeps.
        int sweepTimes = Player.Instance.ChapterBattleMgr.ActionCount / Power;
        if (Difficulty == DIFFICULTY_ELITE)
        {
            // With a negative allowance, only the action points limit elite sweeps.
            if (AllTimes < 0)
                return sweepTimes;
            // Elite sweeps are capped by the allowance left after Times. For example, AllTimes 5,
            // Times 3 and sweepTimes 4 gives min(2, 4) = 2.
            int remain = AllTimes - Times;
            return remain > sweepTimes ? sweepTimes : remain;
        }
        // Ordinary battles use the first value of the common config as a flat cap and do not
        // subtract Times.
        int canRemain = CommonConfig.GetConfig(CommonCfgType.CHAPTER_ORDINARY_MAX_TIMES).Datas[0];
        return canRemain > sweepTimes ? sweepTimes : canRemain;
    }
}

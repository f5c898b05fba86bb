/*
 * Holds one NPC lady's static config together with her per-player state read from byte streams,
 * and derives costs, unlock states and stat bonuses from them. Init builds the skill list by
 * pairing t_skills with t_skillIntimacy by index, so it must run before GetSkills, GetAllProperty
 * or AddIntimacyBytesRead. BytesRead fills the saved state, StartGameBytesRead refreshes the cup
 * counts, and AddIntimacyBytesRead updates intimacy and asks the player to refresh stats when a
 * new skill threshold is reached. t_clothesIntimacy and t_modes are both looked up by a clothes
 * index.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NPC妹子配置
/// </summary>
public class Lady : BaseConfig<Lady, LadyFacotry>
{
    /// <summary>
    /// Difficulty values compared against CurrentGameType; GetRoseCost treats only GAME_TYPE_SIMPLE
    /// as the cheap case.
    /// </summary>
    public const byte GAME_TYPE_IDLE = 0;      //休闲难度
    public const byte GAME_TYPE_SIMPLE = 1;    //简单难度
    public const byte GAME_TYPE_HARD = 2;      //困难难度
    public readonly string icon;
    public readonly string t_name;
    public readonly string t_desc;
    public readonly int t_maxIntimacy;
    protected int[] t_skillIntimacy;
    protected ushort[] t_skills;
    protected int[] t_clothesIntimacy;
    protected ushort t_unlockCondition;
    protected ushort[] t_modes;

    /// <summary>
    /// Built in Init with one entry per t_skills element in table order; GetSkills and
    /// AddIntimacyBytesRead work on these same objects.
    /// </summary>
    private List<LadySkill> skillList;

    /// <summary>
    /// 赢得比赛的场数
    /// </summary>
    public byte WinsCount { set; get; }
    /// <summary>
    /// 游戏难度
    /// </summary>
    public byte GameType { set; get; }
    /// <summary>
    /// 当前游戏模式
    /// </summary>
    public byte CurrentGameType { set; get; }
    /// <summary>
    /// 宾果奖杯数量
    /// </summary>
    public byte BingoCup { set; get; }
    /// <summary>
    /// 消消翻奖杯数量
    /// </summary>
    public byte FallenCup { set; get; }
    /// <summary>
    /// 选择的服装索引
    /// </summary>
    public byte ClothesIndex { set; get; }
    /// <summary>
    /// 服装CD时间戳
    /// </summary>
    public int ClothesCD { set; get; }
    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool Unlock { set; get; }
    /// <summary>
    /// 当前亲密度
    /// </summary>
    public int Intimacy { get; private set; }
    /// <summary>
    /// 增加的亲密度
    /// </summary>
    public int AddIntimacy { get; private set; }
    /// <summary>
    /// 名字
    /// </summary>
    public string Name
    {
        get
        {
            // The table name becomes a translation key by prefixing it with ##, and the lookup
            // runs on every read rather than being cached.
            return Language.Trans("##" + t_name);
        }
    }
    /// <summary>
    /// 描述
    /// </summary>
    public string Desc
    {
        get
        {
            return Language.Trans("##" + t_desc);
        }
    }

    public override void Init()
    {
        base.Init();

        // Every lady starts on the simple type, so GetRoseCost returns 1 until CurrentGameType is
        // changed.
        CurrentGameType = GAME_TYPE_SIMPLE;

        skillList = new List<LadySkill>(t_skills.Length);
        for (int i = 0; i < t_skills.Length; i++)
        {
            LadySkill skill = LadySkill.CreateEntity(t_skills[i]);
            // t_skillIntimacy is read at the same index, so it must have at least as many entries
            // as t_skills or this throws IndexOutOfRangeException.
            skill.UnlockIntimacy = t_skillIntimacy[i];
            skillList.Add(skill);
        }
    }

    /// <summary>
    /// 获得换衣服CD冷却需要的钻石数
    /// </summary>
    /// <returns></returns>
    public int GetClothesCDCost()
    {
        // Remaining cooldown is the stored end time minus server time, and each started block of
        // 216 costs one diamond: 500 left gives 500/216 = 2.31, rounded up to 3, while an expired
        // cooldown costs 0.
        int value = ClothesCD - ServerDateSync.Instance.ServerUTC;

        if (value > 0)
        {
            return Mathf.CeilToInt(value / 216f);
        }

        return 0;
    }

    /// <summary>
    /// 获得剩余CD
    /// </summary>
    /// <returns></returns>
    public int GetRemainingCD()
    {
        // Unlike GetClothesCDCost this is not clamped, so a cooldown already past yields a
        // negative value.
        return ClothesCD - ServerDateSync.Instance.ServerUTC;
    }

    /// <summary>
    /// 获得服装数量
    /// </summary>
    /// <returns></returns>
    public int GetClothesCount()
    {
        return t_clothesIntimacy.Length;
    }

    /// <summary>
    /// 服装是否解锁
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool EnableClothes(int index)
    {
        // index must lie within t_clothesIntimacy; an outfit unlocks once Intimacy reaches its
        // threshold, inclusive.
        return Intimacy >= t_clothesIntimacy[index];
    }

    /// <summary>
    /// 是否困难模式
    /// </summary>
    /// <returns></returns>
    public bool IsHardMode()
    {
        // Decided only by WinsCount, not by GameType; two or more wins count as hard.
        return WinsCount >= 2;
    }

    /// <summary>
    /// 获得送玫瑰花需要的数量
    /// </summary>
    /// <returns></returns>
    public int GetRoseCost()
    {
        // Idle, hard and any other value fall through to the cost of 3.
        switch (CurrentGameType)
        {
            case GAME_TYPE_SIMPLE:
                return 1;
        }

        return 3;
    }

    public LadyMode GetMode()
    {
        return GetMode(ClothesIndex);
    }

    /// <summary>
    /// 根据服装索引获得mode
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public LadyMode GetMode(int index)
    {
        LadyMode mode = LadyMode.CreateEntity(t_modes[index]);
        // The mode takes the lady's current ClothesIndex, not the index argument.
        mode.ClothesIndex = ClothesIndex;

        return mode;
    }

    /// <summary>
    /// 获得下个解锁技能的亲密度
    /// </summary>
    /// <returns></returns>
    public int GetNextUnlockSkillIntimacy()
    {
        // Scans thresholds in table order and returns the first one above Intimacy: with [100,
        // 300, 600], Intimacy 250 gives 300 and Intimacy 600 gives 0.
        for (int i = 0; i < t_skillIntimacy.Length; i++)
        {
            if (Intimacy < t_skillIntimacy[i])
            {
                return t_skillIntimacy[i];
            }
        }

        //全部解锁，返回0
        return 0;
    }

    /// <summary>
    /// 获得技能列表
    /// </summary>
    /// <returns></returns>
    public List<LadySkill> GetSkills()
    {
        // Only the list is new; its LadySkill objects are the ones held in skillList, so the
        // Unlock flags set here change them too.
        List<LadySkill> list = new List<LadySkill>(skillList);

        for (int i = 0; i < list.Count; i++)
        {
            if (Intimacy >= list[i].UnlockIntimacy)
            {
                list[i].Unlock = true;
            }
            else
            {
                list[i].Unlock = false;
            }
        }

        return list;
    }

    /// <summary>
    /// 获得每个服装解锁需要的亲密度集合
    /// </summary>
    /// <returns></returns>
    public List<int> GettClothesIntimacy()
    {
        return new List<int>(t_clothesIntimacy);
    }

    /// <summary>
    /// 获得解锁条件
    /// </summary>
    /// <returns></returns>
    public Condition GetUnlockCondition()
    {
        return Condition.CreateEntity(t_unlockCondition);
    }

    /// <summary>
    /// 获得条件描述
    /// </summary>
    /// <returns></returns>
    public string GetConditionDesc()
    {
        Condition condition = GetUnlockCondition();
        List<ConditionCell> cellList = condition.ParseCondition();

        // Only the first parsed cell is used: its Sid is looked up as a Building config and its
        // Value goes into the text with the lady's name, so the condition must parse to at least
        // one cell.
        return Language.Trans("##1668", Name, Building.GetConfig(cellList[0].Sid).Name, cellList[0].Value);
    }

    /// <summary>
    /// 获得属性加成
    /// </summary>
    /// <returns></returns>
    public StatusPropertyCollect GetAllProperty()
    {
        StatusPropertyCollect collect = new StatusPropertyCollect();
        for (int i = 0; i < skillList.Count; i++)
        {
            if (Intimacy >= skillList[i].UnlockIntimacy)
            {
                collect += skillList[i].Property;
            }
            else
            {
                // Skills are added in table order and the loop stops at the first locked one, so a
                // later skill with a lower threshold is not counted.
                break;
            }
        }

        return collect;
    }

    /// <summary>
    /// 增加亲密度反序列化方法
    /// </summary>
    /// <param name="data"></param>
    public void AddIntimacyBytesRead(ByteArray data)
    {
        AddIntimacy = data.ReadInt32();

        // Found before the new total is read, because the search must compare against the old
        // Intimacy.
        int lastUnlockIntimacy = 0;
        if (AddIntimacy > 0)
        {
            for (int i = 0; i < skillList.Count; i++)
            {
                // Picks the first skill whose threshold is at or above the old Intimacy: with
                // thresholds [100, 300], old 250, delta 60 and new total 310, the target is 300,
                // and 310 >= 300 triggers the refresh.
                if (Intimacy <= skillList[i].UnlockIntimacy)
                {
                    lastUnlockIntimacy = skillList[i].UnlockIntimacy;
                    break;
                }
            }

            TipsTools.ShowLadyIntimacyChange(AddIntimacy);
        }

        Intimacy = data.ReadInt32();

        //检查解锁新的技能
        if (lastUnlockIntimacy > 0 && Intimacy >= lastUnlockIntimacy)
        {
            // A non-positive delta or a target threshold of 0 leaves lastUnlockIntimacy at 0, so
            // no refresh happens.
            Player.Instance.UpdateStatusProperty(false, false, false);
        }
    }

    /// <summary>
    /// 开始游戏反序列化方法
    /// </summary>
    /// <param name="data"></param>
    public void StartGameBytesRead(ByteArray data)
    {
        BingoCup = data.ReadUInt8();
        FallenCup = data.ReadUInt8();
    }

    public Lady BytesRead(ByteArray data)
    {
        // Any lady present in the stream is marked unlocked; the reads below follow the stream's
        // field order and must stay in this order.
        Unlock = true;

        Intimacy = data.ReadInt32();
        WinsCount = data.ReadUInt8();
        GameType = data.ReadUInt8();
        BingoCup = data.ReadUInt8();
        FallenCup = data.ReadUInt8();
        ClothesIndex = data.ReadUInt8();
        ClothesCD = data.ReadInt32();

        return this;
    }
}

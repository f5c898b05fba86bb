/*
 * Holds battle and scout mail records and fills them from a ByteArray stream. Each mail class has
 * two read paths. BytesRead reads a short summary, and ContentBytesRead reads the full body. Each
 * override calls its base first, so fields come off the stream in hierarchy order: BattleMail's
 * report type byte, then the inherited content, then the subclass's own fields. BattleSideData and
 * SoldierReport parse per-side details into fixed-size arrays; extra entries are still read so the
 * stream stays aligned. The Result code drives the win and side queries, and the award lists
 * combine resource props with any parsed award data.
 */
using System.Collections.Generic;
using UnityEngine;
using Core;

/// <summary>
/// 战斗分享邮件数据
/// </summary>
public class BattlePVPMail : BattleMail
{
    public string FighterName { get { return fighterName; } }

    /// <summary>
    /// Filled only by BytesRead: three 32-bit ints followed by two bytes widened to int. It stays
    /// null until that read runs.
    /// </summary>
    public int[] FightData { private set; get; }

    /// <summary>
    /// Attacker and Defender are assigned only in ContentBytesRead, so they are null before the
    /// full body is read.
    /// </summary>
    public BattleSideData Attacker { protected set; get; }

    public BattleSideData Defender { protected set; get; }

    public SoldierReport[] Support { protected set; get; }

    private string fighterName = "";

    /// <summary>
    /// Three resource slots filled by ContentBytesRead. In GetAllAward, slot i becomes prop id
    /// 65001 + i, so slot 2 gives 65003.
    /// </summary>
    protected int[] m_resource;

    /// <summary>
    /// 是否是进攻方
    /// </summary>
    /// <returns></returns>
    public bool IsAttacker()
    {
        // Result 1 and 2 give true. Result 3 and 4 give false.
        return Result < 3;
    }

    public BattlePVPMail(int unitid = 0) : base(unitid)
    {
        m_resource = new int[3];
    }

    public BattlePVPMail(int unitid, byte type) : base(unitid, type)
    {
        m_resource = new int[3];
    }

    /// <summary>
    /// Reads Defender, so ContentBytesRead must have run first; otherwise Defender is null and this
    /// throws.
    /// </summary>
    public override Vector2Int GetLocal()
    {
        return Defender.Point;
    }

    /// <summary>
    /// 获取邮件来源玩家标识符
    /// </summary>
    /// <returns></returns>
    public int GetSourceID()
    {
        // Result 3 or 4 returns the defender's id. Result 1 or 2 returns the attacker's id.
        if (Result > 2)
        {
            return Defender.PlayerID;
        }
        else
        {
            return Attacker.PlayerID;
        }
    }

    /// <summary>
    /// 邮件附件内容
    /// </summary>
    /// <returns></returns>
    public List<IDataDisplayIcon> GetAllAward()
    {
        List<IDataDisplayIcon> all = new List<IDataDisplayIcon>();
        // Zero slots are skipped. For example, m_resource {0, 500, 0} yields one prop with id
        // 65002 and Count 500, and the award entries are appended after it.
        for (int i = 0; i < m_resource.Length; i++)
        {
            if (m_resource[i] != 0)
            {
                Prop prop = BaseConfig<Prop, PropFactory>.CreateEntity((ushort)(65001 + i));
                prop.Count = m_resource[i];
                all.Add(prop);
            }
        }
        if (Award != null)
        {
            all.AddRange(Award.GetAllAward());
        }
        return all;
    }

    public override BaseMail ContentBytesRead(ByteArray data)
    {
        // Base must read first, because the report type byte and the inherited content come before
        // Result in the stream.
        base.ContentBytesRead(data);
        Result = data.ReadUInt8();
        Attacker = new BattleSideData().BytesRead(data);
        Defender = new BattleSideData().BytesRead(data);

        // The count comes from the stream, so it can exceed three. Values past the third are still
        // read but dropped, which keeps IsFight and later fields at the right position.
        int resourceCount = data.ReadUInt8();
        for (int i = 0; i < resourceCount; i++)
        {
            int value = data.ReadInt32();
            if (i < m_resource.Length)
            {
                m_resource[i] = value;
            }
        }

        IsFight = data.ReadBoolean();

        // Tracing the branches: Result 1 and 4 set Attacker.IsWin to true, and Result 2 and 3 set
        // it to false. The defender always gets the opposite value.
        if (Result % 2 == 0)
        {
            Attacker.IsWin = Result == 2 ? false : true;
        }
        else
        {
            Attacker.IsWin = Result == 1 ? true : false;
        }
        Defender.IsWin = !Attacker.IsWin;

        return this;
    }

    public override BaseMail BytesRead(ByteArray data)
    {
        // Summary path, separate from ContentBytesRead. It reads its own copy of Result, followed
        // by the fighter name and the five FightData values.
        base.BytesRead(data);
        Result = data.ReadUInt8();
        fighterName = data.ReadUTF8();
        FightData = new int[] { data.ReadInt32(), data.ReadInt32(), data.ReadInt32(), data.ReadUInt8(), data.ReadUInt8() };
        return this;
    }
}

/// <summary>
/// One side of a battle as parsed from the stream. BytesRead returns this, so a caller can write
/// new BattleSideData().BytesRead(data) in one expression.
/// </summary>
public class BattleSideData
{
    /// <summary>
    /// 名称
    /// </summary>
    public string PlayerName;

    /// <summary>
    /// 等级
    /// </summary>
    public int Level;

    /// <summary>
    /// 标示符
    /// </summary>
    public int PlayerID;

    /// <summary>
    /// 坐标
    /// </summary>
    public Vector2Int Point;

    /// <summary>
    /// 领主
    /// </summary>
    public ushort[] Leaders;

    /// <summary>
    /// 战报
    /// </summary>
    public SoldierReport[] Report = new SoldierReport[3];

    /// <summary>
    /// 是否胜利
    /// </summary>
    public bool IsWin;

    public BattleSideData BytesRead(ByteArray data)
    {
        // The field order is fixed: id as int32, level as a byte, name as UTF-8, then x and y as
        // uint16.
        PlayerID = data.ReadInt32();
        Level = data.ReadUInt8();
        PlayerName = data.ReadUTF8();
        Point.x = data.ReadUInt16();
        Point.y = data.ReadUInt16();

        // The count is in values, with three per group (a ushort id plus two bytes), and the loop
        // steps by 3. A count of 6 reads two groups, and a count of 4 also reads two. Leaders
        // always has 9 slots, so a fourth or later group is read but not stored.
        int leaderCount = data.ReadUInt8();
        Leaders = new ushort[9];
        for (int i = 0; i < leaderCount; i += 3)
        {
            ushort leaderId = data.ReadUInt16();
            ushort leaderSecond = (ushort)data.ReadUInt8();
            ushort leaderThird = (ushort)data.ReadUInt8();
            if (i + 2 < Leaders.Length)
            {
                Leaders[i] = leaderId;
                Leaders[i + 1] = leaderSecond;
                Leaders[i + 2] = leaderThird;
            }
        }

        // leaderCount is reused here as the soldier value count, with four ushorts per report. A
        // count of 8 fills Report[0] and Report[1]. Reports past the three slots are dropped, and
        // unfilled slots stay null.
        leaderCount = data.ReadUInt8();
        for (int i = 0; i < leaderCount; i += 4)
        {
            SoldierReport report = new SoldierReport()
            {
                Sid = data.ReadUInt16(),
                Count = data.ReadUInt16(),
                HurtCount = data.ReadUInt16(),
                DeadCount = data.ReadUInt16(),
            };
            if (i / 4 < Report.Length)
            {
                Report[i / 4] = report;
            }
        }
        return this;
    }
}


/// <summary>
/// Plain holder whose counts come from 16-bit reads widened to int.
/// </summary>
public class SoldierReport
{
    public ushort Sid;
    /// <summary>
    /// 之前数量
    /// </summary>
    public int Count;
    /// <summary>
    /// 重伤数量
    /// </summary>
    public int HurtCount;
    /// <summary>
    /// 死亡数量
    /// </summary>
    public int DeadCount;

}


/// <summary>
/// Base for battle-type mails. It carries the report type constants, the Result code and the award
/// flag read.
/// </summary>
public class BattleMail : AwardMail
{
    /// <summary>
    /// 玩家之间战斗
    /// </summary>
    public const byte PVP = 0;
    /// <summary>
    /// 玩家挑战AI
    /// </summary>
    public const byte PVE = 1;
    /// <summary>
    /// 玩家进攻城池
    /// </summary>
    public const byte PVB = 2;

    /// <summary>
    /// 举报邮件
    /// </summary>
    public const byte REPORT = 3;

    /// <summary>
    /// 侦察邮件
    /// </summary>
    public const byte SCOUT = 4;

    public const byte FARM = 5;

    public const byte EXCEPTON = 6;

    /// <summary>
    /// 战斗类型，PVP PVE PVB
    /// </summary>
    public int ReportType { protected set; get; }

    /// <summary>
    /// 战斗结果
    /// 1 进攻方胜利 2 进攻方失败 3 守备方胜利 4 守备失败
    /// </summary>
    public byte Result { protected set; get; }

    /// <summary>
    /// 衍生物是否会发生变化
    /// </summary>
    public bool IsFight { protected set; get; }

    /// <summary>
    /// Stays zero unless a subclass sets it; GetLocal returns it unless that method is overridden.
    /// </summary>
    protected Vector2Int local;

    public BattleMail(int unitid) : base(MailType.System, unitid)
    {
        local = Vector2Int.zero;
    }

    public BattleMail(int unitid, byte type) : base(MailType.System, unitid)
    {
        local = Vector2Int.zero;
        ReportType = type;
    }

    /// <summary>
    /// 是否进攻方胜利
    /// </summary>
    /// <returns></returns>
    public bool IsWin()
    {
        // Odd Result gives true, so 1 and 3 return true while 2 and 4 return false.
        if (Result % 2 == 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public virtual Vector2Int GetLocal()
    {
        return local;
    }

    public override void AwardBytesRead(ByteArray data)
    {
        // A boolean flag precedes the award block. When it is false, no award bytes are read and
        // Award is left as it was.
        if (data.ReadBoolean())
        {
            Award = new AwardData().BytesRead(data);
        }
    }

    public override BaseMail ContentBytesRead(ByteArray data)
    {
        // The type byte is read before the inherited content. Subclasses that call base first
        // therefore start reading right after both.
        ReportType = data.ReadUInt8();
        return base.ContentBytesRead(data);
    }
}

/// <summary>
/// Adds no data of its own; both constructors forward to BattleMail.
/// </summary>
public class BattleReportMail : BattleMail
{
    public BattleReportMail(int unitid) : base(unitid)
    {
    }

    public BattleReportMail(int unitid, byte type) : base(unitid, type)
    {
    }
}

public class ScoutMail : BattleMail
{
    /// <summary>
    /// 等级0目标信息
    /// </summary>
    public const byte Level_0 = 0;
    /// <summary>
    /// 等级0目标信息+领主
    /// </summary>
    public const byte Level_1 = 1;
    /// <summary>
    /// 等级0目标信息+兵种
    /// </summary>
    public const byte Level_2 = 2;
    /// <summary>
    /// 等级0目标信息+兵种数量
    /// </summary>
    public const byte Level_3 = 3;
    /// <summary>
    /// 等级0目标信息+英雄装备
    /// </summary>
    public const byte Level_4 = 4;
    /// <summary>
    /// 侦查类型
    /// </summary>
    private byte scoutType;
    public override string Icon { get { return "icon_mail_scout"; } }

    /// <summary>
    /// 侦查目标地点
    /// </summary>
    public Vector2Int Local { get; set; }

    /// <summary>
    /// 侦查等级
    /// </summary>
    public byte Level { get; private set; }

    /// <summary>
    /// 目标名称
    /// </summary>
    public string TargetName { get; private set; }

    /// <summary>
    /// 兵种总数量
    /// </summary>
    public int AllSoldierCount { get; private set; }

    /// <summary>
    /// 资源总数量
    /// </summary>
    public int AllSourceCount { get; private set; }

    /// <summary>
    /// This class's own three resource slots, filled by ContentBytesRead and listed by GetResource.
    /// </summary>
    private int[] m_resource;

    /// <summary>
    /// 是否发现（敌人）
    /// </summary>
    public bool IsDefense { get; set; }

    /// <summary>
    /// 领主信息
    /// </summary>
    public ushort[] Leaders { get; private set; }

    /// <summary>
    /// 兵种
    /// </summary>
    public List<Soldier> Soldiers { get; private set; }

    /// <summary>
    /// 装备
    /// </summary>
    public List<HeroEquip> Equips { get; private set; }

    public ScoutMail(int unitid = 0) : base(unitid)
    {
        m_resource = new int[3];
    }

    public ScoutMail(int unitid, byte type) : base(unitid, type)
    {
        m_resource = new int[3];
    }

    /// <summary>
    /// Builds the translation key from the prefix plus m_message and passes TargetName as the
    /// argument.
    /// </summary>
    public override string Message { get { return Language.Trans("##mailmsg-" + m_message, TargetName); } }

    public List<IDataDisplayIcon> GetResource()
    {
        List<IDataDisplayIcon> all = new List<IDataDisplayIcon>();
        // Unlike GetAllAward, all three slots are added even when zero. Slot i takes the id at
        // position i in this list.
        ushort[] ids = new ushort[] { 65001, 65002, 65003 };
        for (int i = 0; i < m_resource.Length; i++)
        {
            Prop prop = BaseConfig<Prop, PropFactory>.CreateEntity(ids[i]);
            prop.Count = m_resource[i];
            all.Add(prop);
        }
        if (Award != null)
        {
            all.AddRange(Award.GetAllAward());
        }
        return all;
    }

    public override BaseMail ContentBytesRead(ByteArray data)
    {
        base.ContentBytesRead(data);
        scoutType = data.ReadUInt8();
        // Local is a struct-valued property, so it is copied, edited and assigned back. Setting
        // Local.x directly would not change the stored value.
        Vector2Int point = Local;
        point.x = data.ReadUInt16();
        point.y = data.ReadUInt16();
        Local = point;
        TargetName = data.ReadUTF8();
        int resourceCount = data.ReadUInt8();
        for (int i = 0; i < resourceCount; i++)
        {
            int value = data.ReadInt32();
            if (i < m_resource.Length)
            {
                m_resource[i] = value;
            }
        }
        IsDefense = data.ReadBoolean();
        // When IsDefense is false, reading stops here, and Level, Leaders, Soldiers and Equips
        // keep whatever values they had.
        if (IsDefense)
        {
            // Levels are cumulative: each higher level reads all lower blocks plus one more. Level
            // 3 reads leaders, three soldier ids and three soldier counts, but no equipment.
            Level = data.ReadUInt8();

            if (Level == ScoutMail.Level_0)
            {
                return this;
            }
            // Same group layout as BattleSideData: three values per step, at most three groups
            // stored in the nine slots.
            if (Level > ScoutMail.Level_0)
            {
                resourceCount = data.ReadUInt8();
                Leaders = new ushort[9];
                for (int i = 0; i < resourceCount; i += 3)
                {
                    ushort leaderId = data.ReadUInt16();
                    ushort leaderSecond = (ushort)data.ReadUInt8();
                    ushort leaderThird = (ushort)data.ReadUInt8();
                    if (i + 2 < Leaders.Length)
                    {
                        Leaders[i] = leaderId;
                        Leaders[i + 1] = leaderSecond;
                        Leaders[i + 2] = leaderThird;
                    }
                }
            }
            if (Level > ScoutMail.Level_1)
            {
                // Three fixed slots. An id of 0 leaves that slot null.
                Soldiers = new List<Soldier>() { null, null, null };
                for (int i = 0; i < 3; i++)
                {
                    ushort id = data.ReadUInt16();
                    if (id > 0)
                    {
                        Soldiers[i] = BaseConfig<Soldier, SoldierFactory>.CreateEntity(id);
                    }
                }
            }
            if (Level > ScoutMail.Level_2)
            {
                // Three counts are always read. Soldiers is set here because Level above 2 also
                // ran the Level above 1 block; a null slot drops its count.
                for (int i = 0; i < 3; i++)
                {
                    int count = data.ReadUInt16();
                    if (Soldiers[i] != null)
                    {
                        Soldiers[i].Count = count;
                    }
                }
            }
            if (Level > ScoutMail.Level_3)
            {
                // The five slots are indexed by each equip's t_type minus 1, not by read order. A
                // t_type outside 1 to 5 would index out of range.
                Equips = new List<HeroEquip>() { null, null, null, null, null };
                for (int i = 0; i < 5; i++)
                {
                    ushort id = data.ReadUInt16();
                    byte newQuality = data.ReadUInt8();
                    if (id > 0)
                    {
                        HeroEquip equip = BaseConfig<HeroEquip, HeroEquipFactory>.CreateEntity(id);
                        equip.SetTempQuality(newQuality);
                        Equips[equip.t_type - 1] = equip;
                    }
                }
                // Two more blocks of five id and quality pairs follow in the stream. Each block is
                // 15 bytes and must be read to reach the end of the body.
                for (int i = 0; i < 5; i++)
                {
                    ushort id = data.ReadUInt16();
                    byte newQuality = data.ReadUInt8();
                    if (id > 0)
                    {
                        HeroEquip equip = BaseConfig<HeroEquip, HeroEquipFactory>.CreateEntity(id);
                        equip.SetTempQuality(newQuality);
                    }
                }
                for (int i = 0; i < 5; i++)
                {
                    ushort id = data.ReadUInt16();
                    byte newQuality = data.ReadUInt8();
                    if (id > 0)
                    {
                        HeroEquip equip = BaseConfig<HeroEquip, HeroEquipFactory>.CreateEntity(id);
                        equip.SetTempQuality(newQuality);
                    }
                }
            }
        }
        return this;
    }

    public override BaseMail BytesRead(ByteArray data)
    {
        base.BytesRead(data);
        // The summary order is scout type, level, target name, then the two 32-bit totals.
        scoutType = data.ReadUInt8();
        Level = data.ReadUInt8();
        TargetName = data.ReadUTF8();
        AllSoldierCount = data.ReadInt32();
        AllSourceCount = data.ReadInt32();
        return this;
    }
}

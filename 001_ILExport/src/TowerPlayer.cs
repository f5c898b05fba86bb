/*
 * Describes a player seen from the watchtower, either as an attacker or as a rally leader.
 * AtkDecode reads four visibility flags, then the player block shared through ReadPlayer, the
 * hero, the start coordinates and three soldier type and count pairs. MassDecode reads the same
 * player block but no flags, hero sid or soldier types, and forces the name and counts visible.
 * Any field a decode path does not read keeps its default: false, 0 or null. The read order in
 * each method must match the stream exactly, since every read moves the cursor forward.
 */
using Core;

/// <summary>
/// 瞭望塔看到的进攻（集结）玩家，显示内容由瞭望塔等级决定
/// </summary>
public class TowerPlayer
{
    public int PlayerId { get; private set; }
    public string PlayerName { get; private set; }
    public string AllianceShortName { get; private set; }
    public string PlayerHead { get; private set; }

    /// <summary>
    /// 领军英雄
    /// </summary>
    public ushort HeroSid { get; private set; }
    public int HeroLv { get; private set; }

    /// <summary>
    /// 出发坐标
    /// </summary>
    public int AttackerX { get; private set; }
    public int AttackerY { get; private set; }

    /// <summary>
    /// 步兵、骑兵、炮兵（没有为null）
    /// </summary>
    public Soldier Musket { get; private set; }
    public Soldier Cavalry { get; private set; }
    public Soldier Artillery { get; private set; }

    public int MusketCount { get; private set; }
    public int CavalryCount { get; private set; }
    public int ArtilleryCount { get; private set; }

    /// <summary>
    /// 是否显示玩家名字
    /// </summary>
    public bool ShowPlayName { get; private set; }
    /// <summary>
    /// 是否显示英雄
    /// </summary>
    public bool ShowHero { get; private set; }
    /// <summary>
    /// 是否显示兵种
    /// </summary>
    public bool ShowSoldier { get; private set; }
    /// <summary>
    /// 是否显示兵力
    /// </summary>
    public bool ShowAll { get; private set; }

    /// <summary>
    /// 进攻兵力
    /// </summary>
    public int GetAtkSoildierCount()
    {
        // Example: 100 musket, 50 cavalry and 20 artillery give 170; a rally leader's counts add
        // up the same way.
        return MusketCount + CavalryCount + ArtilleryCount;
    }

    /// <summary>
    /// 进攻玩家：显示名字、英雄、兵种、兵力(4*bool)，玩家id(int)+名字(string)+联盟简称(string)+头像(string)+
    /// 英雄sid(ushort)+英雄等级(byte)+坐标x(short)+坐标y(short)+3*(兵种sid(ushort)+数量(int))，依次为步兵、骑兵、炮兵
    /// </summary>
    public TowerPlayer AtkDecode(ByteArray data)
    {
        // The four flags come first, in this order, before any player data.
        ShowPlayName = data.ReadBoolean();
        ShowHero = data.ReadBoolean();
        ShowSoldier = data.ReadBoolean();
        ShowAll = data.ReadBoolean();
        ReadPlayer(data);
        HeroSid = data.ReadUInt16();
        // The level is read as one byte and widened to int.
        HeroLv = data.ReadUInt8();
        // Coordinates are signed 16-bit values.
        AttackerX = data.ReadInt16();
        AttackerY = data.ReadInt16();
        // Each type comes before its count; a type of 0 gives null, but its count is still read.
        Musket = ReadSoldier(data);
        MusketCount = data.ReadInt32();
        Cavalry = ReadSoldier(data);
        CavalryCount = data.ReadInt32();
        Artillery = ReadSoldier(data);
        ArtilleryCount = data.ReadInt32();
        return this;
    }

    /// <summary>
    /// 集结发起者（全部显示）：玩家id(int)+名字(string)+联盟简称(string)+头像(string)+等级(byte)+
    /// 坐标x(short)+坐标y(short)+步兵、骑兵、炮兵数量(3*int)
    /// </summary>
    public TowerPlayer MassDecode(ByteArray data)
    {
        // ShowHero and ShowSoldier stay false, HeroSid stays 0 and the soldier types stay null for
        // a rally leader.
        ShowPlayName = ShowAll = true;
        ReadPlayer(data);
        HeroLv = data.ReadUInt8();
        AttackerX = data.ReadInt16();
        AttackerY = data.ReadInt16();
        MusketCount = data.ReadInt32();
        CavalryCount = data.ReadInt32();
        ArtilleryCount = data.ReadInt32();
        return this;
    }

    private void ReadPlayer(ByteArray data)
    {
        PlayerId = data.ReadInt32();
        PlayerName = data.ReadUTF8();
        AllianceShortName = data.ReadUTF8();
        PlayerHead = data.ReadUTF8();
    }

    private Soldier ReadSoldier(ByteArray data)
    {
        ushort sid = data.ReadUInt16();
        // Sid 0 means the slot is empty; any other sid is built into a Soldier entity from config.
        return sid == 0 ? null : BaseConfig<Soldier, SoldierFactory>.CreateEntity(sid);
    }
}

/*
 * Holds one world boss entry, combining fields never assigned in this class (icon, name, text,
 * award ids) with live state filled from requests. Init stores the activity sid. The short
 * SetRequestData overload marks the boss inactive and stores only the time. The full overload
 * marks it active, stores hp and position, and builds the local player's own rank row.
 * WorldBossRank is one ranking row, built either from local player data or read from a ByteArray.
 */
using System.Collections.Generic;
using Core;

public class WorldBossModel : BaseConfig<WorldBossModel, WorldBossFactory>
{
    /// <summary>
    /// icon, name, text, attackAward, lastAward and rankAwards are never written in this class.
    /// Name and Text translate name and text with a "##" prefix.
    /// </summary>
    private int total_hp;
    private string icon = string.Empty;
    private string name = string.Empty;
    private string text = string.Empty;
    private ushort attackAward;
    private ushort lastAward;
    private string rankAwards = string.Empty;
    private int currentHp;
    private int time;
    /// <summary>
    /// Stays true until a SetRequestData overload changes it.
    /// </summary>
    private bool isActive = true;
    private ushort x;
    private ushort y;
    private ushort activitySid;
    private WorldBossRank selfRank;
    private List<WorldBossRank> rankList;

    public void Init(ushort activitySid)
    {
        this.activitySid = activitySid;
    }

    public void SetRequestData(int time)
    {
        // Only time changes here. currentHp, total_hp, x, y and selfRank keep whatever earlier
        // values they had.
        this.isActive = false;
        this.time = time;
    }

    public void SetRequestData(int time, int currentHp, int totalHp, int rankIndex, int damage, ushort x, ushort y)
    {
        this.isActive = true;
        this.time = time;
        this.currentHp = currentHp;
        this.total_hp = totalHp;
        this.x = x;
        this.y = y;
        // Passes the legion short name only when the player is in a legion. Otherwise it passes
        // null, which WorldBossRank treats as "no legion".
        this.selfRank = new WorldBossRank(rankIndex, Player.Instance.UserID, Player.Instance.IsInLegion() ? Player.Instance.LegionMgr.Self.ShortName : null, Player.Instance.Name, damage);
    }

    public int Total_Hp { get { return this.total_hp; } }

    public string Icon { get { return this.icon; } }

    public string Name { get { return Core.Language.Trans("##" + this.name); } }

    public string Text { get { return Core.Language.Trans("##" + this.text); } }

    public ushort AttackAward { get { return this.attackAward; } }

    public ushort LastAward { get { return this.lastAward; } }

    public string RankAwards { get { return this.rankAwards; } }

    public int CurrentHp { get { return this.currentHp; } }

    public int Time { get { return this.time; } }

    public bool IsActive { get { return this.isActive; } }

    public ushort X { get { return this.x; } }

    public ushort Y { get { return this.y; } }

    public WorldBossRank SelfRank { get { return this.selfRank; } }

    /// <summary>
    /// Assigned from outside this class, so it stays null until a caller sets it.
    /// </summary>
    public List<WorldBossRank> RankList
    {
        get { return this.rankList; }
        set { this.rankList = value; }
    }

    public ushort ActivitySid { get { return this.activitySid; } }
}

public class WorldBossRank
{
    private int rankIndex;
    private int playerId;
    private string playerName;
    private int damage;

    public WorldBossRank(int rankIndex, int playerId, string legionName, string playerName, int damage)
    {
        this.rankIndex = rankIndex;
        this.playerId = playerId;
        // When a legion name is present, the display name comes from translating key 8779 with the
        // legion and player names as arguments. An empty or null legion name keeps the plain
        // player name.
        this.playerName = string.IsNullOrEmpty(legionName) ? playerName : Core.Language.Trans("##8779", legionName, playerName);
        this.damage = damage;
    }

    public WorldBossRank(int rankIndex, ByteArray data)
    {
        this.rankIndex = rankIndex;
        // Reads fields in stream order: an Int32 player id, then an Int32 damage, then a UTF-8
        // name. Changing this order would misread the data. rankIndex comes from the caller, not
        // from the stream.
        this.playerId = data.ReadInt32();
        this.damage = data.ReadInt32();
        this.playerName = data.ReadUTF8();
    }

    public int RankIndex { get { return this.rankIndex; } }

    public int PlayerId { get { return this.playerId; } }

    public string PlayerName { get { return this.playerName; } }

    public int Damage { get { return this.damage; } }
}

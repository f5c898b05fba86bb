/// <summary>
/// Holds one technology's config row together with the player's level in it, and works out that
/// level's upgrade time, coin cost, condition and stat bonuses. Init turns the t_property sids into
/// StatusProperty entities once. GetStatusProperty and GetNextStatusProperty then read those
/// entities at Level-1 and Level. BytesRead sets the level from a stream and LevelUP raises it, and
/// both keep it at or below maxLevel. Time and cost also read global state through Player.Instance:
/// the tech speed-up stat and any upgrade already running. Every member first checks its own static
/// hook field and, when that field is set, hands the call to HotIL.Generated.FixerEx instead of
/// running the body shown.
/// </summary>
public class Technology : Core.BaseConfig<Technology, TechnologyFactory> {
    public readonly string t_name;
    protected readonly string t_desc;
    public readonly string icon;
    public readonly byte maxLevel;
    /// <summary>
    /// Base Condition sid, where 0 means the technology has no condition. The condition for level L
    /// is t_condition + L, so the unlock condition is simply the level-0 entry.
    /// </summary>
    public readonly ushort t_condition;
    /// <summary>
    /// StatusProperty config sids; Init turns each one into an entity in m_properties, keeping the
    /// same order.
    /// </summary>
    protected readonly ushort[] t_property;
    protected StatusProperty[] m_properties;
    /// <summary>
    /// Upgrade time per level, indexed by the current level, so it needs an entry for every level
    /// from 0 to maxLevel-1.
    /// </summary>
    protected readonly int[] t_timeCosts;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    private byte m_level;
    /// <summary>
    /// Hook fields: while one is null, its matching member runs the body below; once set, the call
    /// goes to HotIL.Generated.FixerEx instead.
    /// </summary>
    private static object __fix_get_Name__;
    private static object __fix_get_Desc__;
    private static object __fix_set_Level__;
    private static object __fix_get_Level__;
    private static object __fix_Init__;
    private static object __fix_GetLevelUpTime__;
    private static object __fix_LevelUP__;
    private static object __fix_IsMax__;
    private static object __fix_GetCondittion__;
    private static object __fix_GetUnlockCondition__;
    private static object __fix_IsUnlock__;
    private static object __fix_GetStatusProperty__;
    private static object __fix_GetNextStatusProperty__;
    private static object __fix_GetIncreaseStatusDesc__;
    private static object __fix_GetCoinCost__;
    private static object __fix_BytesRead__;
    private static object __fix_GetUnit__;
    private static object __c_fix_ctor__;
    public virtual string Name {
        get {
            if (__fix_get_Name__ != null) return (string)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_Name__, this);
            // The translation key is t_name with "##" in front.
            return Core.Language.Trans(string.Concat("##", t_name), new object[0]);
        }
    }
    public virtual string Desc {
        get {
            if (__fix_get_Desc__ != null) return (string)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_Desc__, this);
            // The description of the current level's combined stats fills the first placeholder of
            // the translated t_desc text.
            Core.Pair<string, string> description = GetStatusProperty().GetUniqueDescription();
            return Core.Language.Trans(string.Concat("##", t_desc), new object[]{description.Value});
        }
    }
    public byte Level {
        private set {
            if (__fix_set_Level__ != null) {
                HotIL.Generated.FixerEx.__FixFunction_11__((HotIL.Fixer)__fix_set_Level__, this, value);
                return;
            }
            m_level = value;
        }
        get {
            if (__fix_get_Level__ != null) return HotIL.Generated.FixerEx.__FixFunction_10__((HotIL.Fixer)__fix_get_Level__, this);
            return m_level;
        }
    }
    public override void Init() {
        if (__fix_Init__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_Init__, this);
            return;
        }
        // When t_property is null, m_properties is left unassigned.
        if (t_property != null) {
            m_properties = new StatusProperty[t_property.Length];
            for (int i = 0; i < t_property.Length; i++) {
                m_properties[i] = Core.BaseConfig<StatusProperty, StatusPropertyFactory>.CreateEntity(t_property[i]);
            }
        }
    }
    public int GetLevelUpTime() {
        if (__fix_GetLevelUpTime__ != null) return HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_GetLevelUpTime__, this);
        // A maxed technology has no next level, so 0 is returned rather than reading past the cost
        // table.
        if (IsMax()) return 0; else {
            // Index Level is the cost of going from the current level to the next one.
            int time = t_timeCosts[Level];
            decimal speedFactor = Player.Instance.Property.GetValue(StatusPropertyType.TecSpeedUp) + decimal.One;
            // Time is divided by 1 + speed-up and truncated by the cast. For example, 600 with
            // TecSpeedUp 0.5 gives 600 / 1.5 = 400.
            time = (int)(time / speedFactor);
            return time;
        }
    }
    public virtual void LevelUP() {
        if (__fix_LevelUP__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_LevelUP__, this);
            return;
        }
        // Already at maxLevel means nothing changes, so Level never goes past the cap.
        if (Level < maxLevel) {
            Level++;
        }
    }
    public bool IsMax() {
        if (__fix_IsMax__ != null) return HotIL.Generated.FixerEx.__FixFunction_14__((HotIL.Fixer)__fix_IsMax__, this);
        // This uses equality, which holds because LevelUP and BytesRead both keep Level at or
        // below maxLevel.
        return Level == maxLevel;
    }
    public TechnologyCondition GetCondittion() {
        if (__fix_GetCondittion__ != null) return (TechnologyCondition)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_GetCondittion__, this);
        // With no condition configured, or at max level, an empty TechnologyCondition is returned.
        if (t_condition == 0 || IsMax()) {
            return new TechnologyCondition();
        } else {
            ushort conditionSid = Level;
            // The sid is offset by the current level; for example t_condition 1000 at Level 2
            // gives condition 1002. The ushort addition wraps on overflow.
            conditionSid += t_condition;
            return Core.BaseConfig<Condition, ConditionFactory>.CreateEntity<TechnologyCondition>(conditionSid);
        }
    }
    public TechnologyCondition GetUnlockCondition() {
        if (__fix_GetUnlockCondition__ != null) return (TechnologyCondition)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_GetUnlockCondition__, this);
        // This is the level-0 condition, the same one GetCondittion returns while Level is 0.
        return Core.BaseConfig<Condition, ConditionFactory>.CreateEntity<TechnologyCondition>(t_condition);
    }
    public bool IsUnlock() {
        if (__fix_IsUnlock__ != null) return HotIL.Generated.FixerEx.__FixFunction_14__((HotIL.Fixer)__fix_IsUnlock__, this);
        // Any technology already past level 0 counts as unlocked, whatever its condition says now.
        if (Level > 0) {
            return true;
        } else {
            return GetUnlockCondition().IsOpen();
        }
    }
    public StatusPropertyCollect GetStatusProperty() {
        if (__fix_GetStatusProperty__ != null) return (StatusPropertyCollect)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_GetStatusProperty__, this);
        StatusPropertyCollect collect = new StatusPropertyCollect();
        for (int i = 0; i < m_properties.Length; i++) {
            // Stat entries are zero-based, so level 1 reads index 0. Each property's entry is
            // added into one collection.
            collect += m_properties[i].SetIndex((short)(Level - 1));
        }
        return collect;
    }
    public StatusPropertyCollect GetNextStatusProperty() {
        if (__fix_GetNextStatusProperty__ != null) return (StatusPropertyCollect)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_GetNextStatusProperty__, this);
        if (IsMax()) {
            return GetStatusProperty();
        } else {
            StatusPropertyCollect collect = new StatusPropertyCollect();
            for (int i = 0; i < m_properties.Length; i++) {
                // Index Level is the entry of the level after the current one.
                collect += m_properties[i].SetIndex(Level);
            }
            return collect;
        }
    }
    public System.Collections.Generic.List<Core.Pair<string, string>> GetIncreaseStatusDesc() {
        if (__fix_GetIncreaseStatusDesc__ != null) return (System.Collections.Generic.List<Core.Pair<string, string>>)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_GetIncreaseStatusDesc__, this);
        if (IsMax()) {
            return new System.Collections.Generic.List<Core.Pair<string, string>>();
        } else {
            // The gain is the next level's collection minus the current level's collection,
            // described per stat.
            StatusPropertyCollect increase = GetNextStatusProperty() - GetStatusProperty();
            return increase.GetAllDescriptions(false);
        }
    }
    public int GetCoinCost() {
        if (__fix_GetCoinCost__ != null) return HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_GetCoinCost__, this);
        int cost = 0;
        // An upgrade already running for this sid is priced by its accelerate coin cost, not by
        // the full time.
        TechnologyUpgradingInfo info = Player.Instance.TecMgr.UpgradingMgr.GetInfo(sid);
        if (info != null) {
            cost = info.GetAccelerateCoin();
        } else {
            // Otherwise the cost is the whole level-up time converted to coins, plus the current
            // condition's GetDifCoinCost.
            cost = (int)(TimeQueue.CalculationTime2Coin(GetLevelUpTime()) + GetCondittion().GetDifCoinCost());
        }
        // The cost is at least 1, so a computed 0 or a negative value comes out as 1.
        cost = cost < 1 ? 1 : cost;
        return cost;
    }
    public Technology BytesRead(Core.ByteArray data) {
        if (__fix_BytesRead__ != null) return (Technology)HotIL.Generated.FixerEx.__FixFunction_18__((HotIL.Fixer)__fix_BytesRead__, this, data);
        // One byte holds the level, and a stored value above maxLevel is cut back to maxLevel.
        // This method returns this so that callers can chain it after CreateEntity.
        Level = data.ReadUInt8();
        if (Level > maxLevel) {
            Level = maxLevel;
        }
        return this;
    }
    public static int GetUnit(ushort sid) {
        if (__fix_GetUnit__ != null) return HotIL.Generated.FixerEx.__FixFunction_421__((HotIL.Fixer)__fix_GetUnit__, sid);
        // Linear scan of all tree positions, returning the unit of the first one that points at
        // this technology, or 0 if none does. With several matches, the result follows dictionary
        // enumeration order.
        System.Collections.Generic.Dictionary<ushort, TechnologyTreePos> configs = Core.BaseConfig<TechnologyTreePos, TechnologyTreePosFactory>.GetConfigs();
        foreach (System.Collections.Generic.KeyValuePair<ushort, TechnologyTreePos> pair in configs) {
            if (pair.Value.technology == sid) {
                return pair.Value.unit;
            }
        }
        return 0;
    }
    public Technology() {
        t_timeCosts = null;
        if (__c_fix_ctor__ != null) HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
    }
}

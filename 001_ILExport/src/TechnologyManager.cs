/// <summary>
/// Holds the player's technologies by sid along with the manager for running upgrades. Entries get
/// created on first level-up, on explicit add, or by a full reload in BytesRead. GetTechnology
/// hands back a stored entry when there is one, and otherwise a fresh entity that it does not keep.
/// After each level-up the player's status properties are refreshed so the stats summed by
/// GetAllStatusProperty take effect.
/// </summary>
public class TechnologyManager {
    private System.Collections.Generic.Dictionary<ushort, Technology> m_tecs;
    private TechnologyUpgradingManager m_upgradingMgr;
    public System.Collections.Generic.List<Technology> t;
    private static object __c_fix_ctor__;
    private static object __fix_get_UpgradingMgr__;
    private static object __fix_GetAllStatusProperty__;
    private static object __fix_AddTechnology__;
    private static object __fix_GetTechnology__;
    private static object __fix_LevelUPTechnology__;
    private static object __fix_BytesRead__;
    public TechnologyManager() {
        m_tecs = new System.Collections.Generic.Dictionary<ushort, Technology>();
        m_upgradingMgr = new TechnologyUpgradingManager();
        t = new System.Collections.Generic.List<Technology>();
        if (__c_fix_ctor__ != null) HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
    }
    public TechnologyUpgradingManager UpgradingMgr {
        get {
            if (__fix_get_UpgradingMgr__ != null) return (TechnologyUpgradingManager)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_UpgradingMgr__, this);
            return m_upgradingMgr;
        }
    }
    /// <summary>
    /// Sums the current-level stats of every stored technology, so sids never learned add nothing.
    /// </summary>
    public StatusPropertyCollect GetAllStatusProperty() {
        if (__fix_GetAllStatusProperty__ != null) return (StatusPropertyCollect)HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_GetAllStatusProperty__, this);
        StatusPropertyCollect collect = new StatusPropertyCollect();
        foreach (System.Collections.Generic.KeyValuePair<ushort, Technology> pair in m_tecs) {
            collect += pair.Value.GetStatusProperty();
        }
        return collect;
    }
    public void AddTechnology(ushort sid) {
        if (__fix_AddTechnology__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_29__((HotIL.Fixer)__fix_AddTechnology__, this, sid);
            return;
        }
        // Dictionary.Add throws on a sid already present.
        m_tecs.Add(sid, Core.BaseConfig<Technology, TechnologyFactory>.CreateEntity(sid));
    }
    public Technology GetTechnology(ushort sid) {
        if (__fix_GetTechnology__ != null) return (Technology)HotIL.Generated.FixerEx.__FixFunction_30__((HotIL.Fixer)__fix_GetTechnology__, this, sid);
        // An unknown sid yields a new config entity that is not stored, so changes made to it are
        // not kept here.
        if (!m_tecs.ContainsKey(sid)) {
            return Core.BaseConfig<Technology, TechnologyFactory>.CreateEntity(sid);
        } else return m_tecs[sid];
    }
    public void LevelUPTechnology(ushort sid) {
        if (__fix_LevelUPTechnology__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_29__((HotIL.Fixer)__fix_LevelUPTechnology__, this, sid);
            return;
        }
        // A technology is first stored when it first levels up, starting at level 0 and then
        // raised to 1.
        if (!m_tecs.ContainsKey(sid)) {
            m_tecs.Add(sid, Core.BaseConfig<Technology, TechnologyFactory>.CreateEntity(sid));
        }
        m_tecs[sid].LevelUP();
        // Refreshes the player's status so the new level's stats apply at once.
        Player.Instance.UpdateStatusProperty(false, true, false);
    }
    public void BytesRead(Core.ByteArray data) {
        if (__fix_BytesRead__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_BytesRead__, this, data);
            return;
        }
        // The count is one byte, so at most 255 entries; each entry is a ushort sid followed by
        // the technology's own level byte.
        int count = data.ReadUInt8();
        // A full reload replaces all stored technologies, and a repeated sid in the stream would
        // make Add throw.
        m_tecs.Clear();
        ushort sid;
        int i = 0;
        for (; i < count; i++) {
            sid = data.ReadUInt16();
            m_tecs.Add(sid, Core.BaseConfig<Technology, TechnologyFactory>.CreateEntity(sid).BytesRead(data));
        }
    }
}

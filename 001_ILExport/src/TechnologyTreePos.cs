/// <summary>
/// Config row for one node of a technology tree: its x/y position, the unit it belongs to, the
/// technology it shows, and the node sids it links to. Init parses the relation text into
/// RelationPos once. IsRelation and FindPath then walk that array. GetTrees picks out the nodes of
/// one unit, and FindPath follows the links depth-first, building a list of node sids with link
/// keys.
/// </summary>
public class TechnologyTreePos : Core.BaseConfig<TechnologyTreePos, TechnologyTreePosFactory> {
    public readonly byte x;
    public readonly byte y;
    /// <summary>
    /// Relation text listing linked node sids; Init parses it into RelationPos with
    /// Core.ConfigUtils.ParseIntArr.
    /// </summary>
    public readonly string relation;
    public readonly byte unit;
    public readonly ushort technology;
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int[] m_relationPos;
    private static object __fix_set_RelationPos__;
    private static object __fix_get_RelationPos__;
    private static object __fix_Init__;
    private static object __fix_IsRelation__;
    private static object __fix_GetRelationKey__;
    private static object __fix_FindPath__;
    private static object __fix_GetTrees__;
    private static object __c_fix_ctor__;
    public int[] RelationPos {
        private set {
            if (__fix_set_RelationPos__ != null) {
                HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_set_RelationPos__, this, value);
                return;
            }
            m_relationPos = value;
        }
        get {
            if (__fix_get_RelationPos__ != null) return (int[])HotIL.Generated.FixerEx.__FixFunction_13__((HotIL.Fixer)__fix_get_RelationPos__, this);
            return m_relationPos;
        }
    }
    public override void Init() {
        if (__fix_Init__ != null) {
            HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__fix_Init__, this);
            return;
        }
        // A null or empty relation leaves RelationPos null, which IsRelation and FindPath treat as
        // having no links.
        if (!string.IsNullOrEmpty(relation)) {
            RelationPos = Core.ConfigUtils.ParseIntArr(relation);
        }
    }
    /// <summary>
    /// Linear search that answers whether treeSid is among this node's linked node sids.
    /// </summary>
    public bool IsRelation(ushort treeSid) {
        if (__fix_IsRelation__ != null) return HotIL.Generated.FixerEx.__FixFunction_31__((HotIL.Fixer)__fix_IsRelation__, this, treeSid);
        if (RelationPos == null) {
            return false;
        } else {
            for (int i = 0; i < RelationPos.Length; i++) {
                if (RelationPos[i] == treeSid) {
                    return true;
                }
            }
            return false;
        }
    }
    public string GetRelationKey(TechnologyTreePos target) {
        if (__fix_GetRelationKey__ != null) return (string)HotIL.Generated.FixerEx.__FixFunction_18__((HotIL.Fixer)__fix_GetRelationKey__, this, target);
        // The key is "targetSid-thisSid"; for example target 5 seen from node 3 gives "5-3".
        return string.Format("{0}-{1}", target.Sid, this.Sid);
    }
    /// <summary>
    /// Depth-first search over linked nodes for a node whose technology is tecSid. The starting
    /// node's own technology is never tested. Relation links must form no cycle, because nodes are
    /// not marked as visited.
    /// </summary>
    public bool FindPath(ushort tecSid, System.Collections.Generic.List<Core.Pair<ushort, string>> path) {
        if (__fix_FindPath__ != null) return HotIL.Generated.FixerEx.__FixFunction_422__((HotIL.Fixer)__fix_FindPath__, this, tecSid, path);
        if (RelationPos == null) {
            return false;
        } else {
            for (int i = 0; i < RelationPos.Length; i++) {
                TechnologyTreePos related = Core.BaseConfig<TechnologyTreePos, TechnologyTreePosFactory>.CreateEntity((ushort)RelationPos[i]);
                if (related.technology == tecSid || related.FindPath(tecSid, path)) {
                    // Steps are added after the deeper call returns, so the path runs from the
                    // match back toward the start. For example, A→B→C with C matching gives [(C,
                    // "C-B"), (B, "B-A")].
                    path.Add(new Core.Pair<ushort, string>(related.Sid, GetRelationKey(related)));
                    return true;
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Builds a new dictionary of every tree node whose unit matches, keyed by node sid.
    /// </summary>
    public static System.Collections.Generic.Dictionary<ushort, TechnologyTreePos> GetTrees(byte unit) {
        if (__fix_GetTrees__ != null) return (System.Collections.Generic.Dictionary<ushort, TechnologyTreePos>)HotIL.Generated.FixerEx.__FixFunction_88__((HotIL.Fixer)__fix_GetTrees__, unit);
        System.Collections.Generic.Dictionary<ushort, TechnologyTreePos> configs = Core.BaseConfig<TechnologyTreePos, TechnologyTreePosFactory>.GetConfigs();
        System.Collections.Generic.Dictionary<ushort, TechnologyTreePos> trees = new System.Collections.Generic.Dictionary<ushort, TechnologyTreePos>();
        foreach (System.Collections.Generic.KeyValuePair<ushort, TechnologyTreePos> pair in configs) {
            if (pair.Value.unit == unit) {
                trees.Add(pair.Key, Core.BaseConfig<TechnologyTreePos, TechnologyTreePosFactory>.CreateEntity(pair.Key));
            }
        }
        return trees;
    }
    public TechnologyTreePos() {
        if (__c_fix_ctor__ != null) HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
    }
}

/// <summary>
/// Time-queue entry for a single technology upgrade that is in progress. Besides the queue timing
/// it stores the technology sid and a flag for whether time help was requested. A nonzero sid in
/// the constructor sets TotalTime straight away. Otherwise BytesRead or InitBytesRead fills the
/// entry from the stream. TotalTime always comes from the technology's current level-up time and
/// player speed-up, never from the stream.
/// </summary>
public class TechnologyUpgradingInfo : TimeQueue {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ushort m_technologySid;
    protected bool _isAlreadyRequestTimeHelp;
    private static object __fix_set_TechnologySid__;
    private static object __fix_get_TechnologySid__;
    private static object __fix_get_IsAlreadyRequestTimeHeop__;
    private static object __c_fix_ctor__;
    private static object __fix_SetIsAlreadyRequestTimeHeop__;
    private static object __fix_BytesRead__;
    private static object __fix_InitBytesRead__;
    public ushort TechnologySid {
        set {
            if (__fix_set_TechnologySid__ != null) {
                HotIL.Generated.FixerEx.__FixFunction_29__((HotIL.Fixer)__fix_set_TechnologySid__, this, value);
                return;
            }
            m_technologySid = value;
        }
        get {
            if (__fix_get_TechnologySid__ != null) return HotIL.Generated.FixerEx.__FixFunction_24__((HotIL.Fixer)__fix_get_TechnologySid__, this);
            return m_technologySid;
        }
    }
    public bool IsAlreadyRequestTimeHeop {
        get {
            if (__fix_get_IsAlreadyRequestTimeHeop__ != null) return HotIL.Generated.FixerEx.__FixFunction_14__((HotIL.Fixer)__fix_get_IsAlreadyRequestTimeHeop__, this);
            return _isAlreadyRequestTimeHelp;
        }
    }
    /// <summary>
    /// A sid of 0 builds an empty entry to be filled by reading. The hook here only runs for a
    /// nonzero sid.
    /// </summary>
    public TechnologyUpgradingInfo(ushort tecSid = 0) {
        _isAlreadyRequestTimeHelp = false;
        TechnologySid = tecSid;
        if (tecSid > 0) {
            TotalTime = Player.Instance.TecMgr.GetTechnology(tecSid).GetLevelUpTime();
            if (__c_fix_ctor__ != null) HotIL.Generated.FixerEx.__FixFunction_29__((HotIL.Fixer)__c_fix_ctor__, this, tecSid);
        }
    }
    /// <summary>
    /// Returns this so calls can be chained.
    /// </summary>
    public TechnologyUpgradingInfo SetIsAlreadyRequestTimeHeop(bool value) {
        if (__fix_SetIsAlreadyRequestTimeHeop__ != null) return (TechnologyUpgradingInfo)HotIL.Generated.FixerEx.__FixFunction_82__((HotIL.Fixer)__fix_SetIsAlreadyRequestTimeHeop__, this, value);
        _isAlreadyRequestTimeHelp = value;
        return this;
    }
    public TechnologyUpgradingInfo BytesRead(Core.ByteArray data) {
        if (__fix_BytesRead__ != null) return (TechnologyUpgradingInfo)HotIL.Generated.FixerEx.__FixFunction_18__((HotIL.Fixer)__fix_BytesRead__, this, data);
        // Reads Id then CompleteTime, both int32, and clears the help flag. InitBytesRead relies
        // on exactly this order.
        Id = data.ReadInt32();
        _isAlreadyRequestTimeHelp = false;
        CompleteTime = data.ReadInt32();
        return this;
    }
    public TechnologyUpgradingInfo InitBytesRead(Core.ByteArray data) {
        if (__fix_InitBytesRead__ != null) return (TechnologyUpgradingInfo)HotIL.Generated.FixerEx.__FixFunction_18__((HotIL.Fixer)__fix_InitBytesRead__, this, data);
        // The full record is the BytesRead fields, then the ushort sid, the help bool and the byte
        // QueueID, in that order.
        BytesRead(data);
        TechnologySid = data.ReadUInt16();
        _isAlreadyRequestTimeHelp = data.ReadBoolean();
        QueueID = data.ReadUInt8();
        // Computed after TechnologySid is read, because the time is looked up from that
        // technology.
        TotalTime = Player.Instance.TecMgr.GetTechnology(TechnologySid).GetLevelUpTime();
        return this;
    }
}

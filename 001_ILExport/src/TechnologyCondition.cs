/*
 * Adds a technology requirement to a Condition. Init parses the t_technology text into pairs of
 * technology id and minimum level, and ParseCondition turns each pair into a ConditionCell. IsOpen
 * is true only when the base condition holds and the player's technologies meet every pair. Until
 * Init has run, or when the text is empty, m_technology stays null and the technology check
 * passes.
 */
using HotIL;
using HotIL.Generated;
using Core;
using System.Collections.Generic;

public class TechnologyCondition : Condition
{
	/// <summary>
	/// 条件：必需的科技
	/// </summary>
	protected readonly string t_technology;
	
	/// <summary>
	/// Each pair is (technology id, required level); the array is null when no requirement is
	/// configured.
	/// </summary>
	protected Pair<ushort, byte>[] m_technology;
    
    // Hotfix: TecConditions
    private static object __fix_get_TecConditions__;

    // Hotfix: Init
    private static object __fix_Init__;

    // Hotfix: ParseCondition
    private static object __fix_ParseCondition__;

    // Hotfix: TestTechnology
    private static object __fix_TestTechnology__;

    // Hotfix: IsOpen
    private static object __fix_IsOpen__;

    // Hotfix: TechnologyCondition
    private static object __c_fix_ctor__;
    // Hotfix: TecConditions
    public Pair<ushort, byte>[] TecConditions {
        get {
            if (__fix_get_TecConditions__ != null) return (Pair<ushort, byte>[])FixerEx.__FixFunction_13__ ((Fixer)__fix_get_TecConditions__, this);
            return m_technology;
        }
    }
    
    // Hotfix: Init
    public override void Init() {
        if (__fix_Init__ != null) { FixerEx.__FixFunction_4__ ((Fixer)__fix_Init__, this); return; }
        base.Init();
		if (!string.IsNullOrEmpty(t_technology)) {
			// Values come in id, level order: an array [101, 3, 102, 5] gives the pairs (101, 3)
			// and (102, 5). Ids are cast to ushort and levels to byte.
			int[] values = ConfigUtils.ParseIntArr(t_technology);
			int len = values.Length;
			m_technology = new Pair<ushort, byte>[len / 2];
			for (int i = 0; i < len; i += 2)
            {
				m_technology[i / 2] = new Pair<ushort, byte>((ushort)values[i], (byte)values[i + 1]);
			}
		}
    }
    
    // Hotfix: ParseCondition
    public override List<ConditionCell> ParseCondition() {
        if (__fix_ParseCondition__ != null) return (List<ConditionCell>)FixerEx.__FixFunction_13__ ((Fixer)__fix_ParseCondition__, this);
        List<ConditionCell> cells = base.ParseCondition();
		if (m_technology != null)
        {
            foreach (Pair<ushort, byte> item in m_technology)
            {
                // Each cell is built with the required level first and the technology id second.
                cells.Add(new ConditionCell(ConditionType.Technology, item.Value, item.Key));
            }
        }
        return cells;
    }
    
    // Hotfix: TestTechnology
    protected bool TestTechnology() {
        if (__fix_TestTechnology__ != null) return FixerEx.__FixFunction_14__ ((Fixer)__fix_TestTechnology__, this);
        if (m_technology == null) {
            return true;
        }

        TechnologyManager tecMgr = Player.Instance.TecMgr;
        for (int i = 0; i < m_technology.Length; i++) {
            // Fails on the first technology whose current level is below the required one; an
            // equal level passes.
            if (tecMgr.GetTechnology(m_technology[i].Key).Level < m_technology[i].Value) {
                return false;
            }
        }
        return true;
    }
    
    // Hotfix: IsOpen
    public override bool IsOpen() {
        if (__fix_IsOpen__ != null) return FixerEx.__FixFunction_14__ ((Fixer)__fix_IsOpen__, this);
        if (base.IsOpen() && TestTechnology()) {
            return true;
        }

        return false;
    }
    
    // Hotfix: TechnologyCondition
    public TechnologyCondition() {
        // Cleared before the slot check, so the field is null even when the rest of construction
        // is routed to FixerEx.
        m_technology = null;
        if (__c_fix_ctor__ != null) { FixerEx.__FixFunction_4__ ((Fixer)__c_fix_ctor__, this); return; }
    }
}

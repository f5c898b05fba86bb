/*
 * MissionFactory is the config factory for Mission entries. After the base parse, ParseRawSample
 * walks each of six hard-coded starting missions back through their pre links and logs the chain
 * length and the sids with their descriptions. Count exposes the parsed entry count. Each member
 * defers to its hook object first when one is set.
 */
using Core;
using UnityEngine;

public class MissionFactory : ConfigFactory<MissionFactory>
{
    private static object __fix_get_Count__;
    private static object __fix_ParseRawSample__;
    private static object __c_fix_ctor__;

    public int Count
    {
        get
        {
            if (__fix_get_Count__ != null)
                return (int)HotIL.Generated.FixerEx.__FixFunction_7__((HotIL.Fixer)__fix_get_Count__, (object)this);
            return datas.Count;
        }
    }

    public MissionFactory()
    {
        if (__c_fix_ctor__ != null)
            HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, (object)this);
    }

    public override void ParseRawSample(string txt)
    {
        if (__fix_ParseRawSample__ != null)
        {
            HotIL.Generated.FixerEx.__FixFunction_6__((HotIL.Fixer)__fix_ParseRawSample__, (object)this, txt);
            return;
        }
        base.ParseRawSample(txt);
        // Starting sids whose prerequisite chains get logged.
        ushort[] missionTypesSidsFirst = new ushort[] { 301, 1001, 2003, 3001, 4001, 5001 };
        foreach (ushort sid in missionTypesSidsFirst)
        {
            int missionCount = 1;
            Mission mission = Core.BaseConfig<Mission, MissionFactory>.GetConfig(sid);
            string missionSid = mission.Sid.ToString();
            // The walk stops when pre is 0 and is capped at datas.Count steps, so a looping pre
            // chain still ends. For example, 301 with pre 300, whose pre is 0, logs a count of 2.
            for (int i = 0; i < datas.Count; i++)
            {
                if (mission.pre == 0) break;
                mission = Core.BaseConfig<Mission, MissionFactory>.GetConfig(mission.pre);
                missionSid += "\n => " + mission.Sid + " : " + mission.Detailed;
                missionCount++;
            }
            Debug.LogFormat("任务数量：{0}，任务序列：{1}", missionCount, missionSid);
        }
        Debug.LogFormat("任务总数量：{0}", datas.Count);
    }
}

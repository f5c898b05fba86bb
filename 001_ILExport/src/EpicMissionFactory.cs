/*
 * Config factory for epic mission samples, which Mission's static epic lookups reach through its
 * Instance singleton.
 */
using Core;
using UnityEngine;

public class EpicMissionFactory : ConfigFactory<EpicMissionFactory>
{
    private static object __c_fix_ctor__;

    public EpicMissionFactory()
    {
        if (__c_fix_ctor__ != null)
            HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, (object)this);
    }
}

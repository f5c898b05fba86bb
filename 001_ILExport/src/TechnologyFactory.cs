/// <summary>
/// Factory type used as Technology's config factory; its constructor only runs the optional hook.
/// </summary>
public class TechnologyFactory : Core.ConfigFactory<TechnologyFactory> {
    private static object __c_fix_ctor__;
    public TechnologyFactory() {
        if (__c_fix_ctor__ != null) HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
    }
}

/// <summary>
/// Factory type used as TechnologyTreePos's config factory; its constructor only runs the optional
/// hook.
/// </summary>
public class TechnologyTreePosFactory : Core.ConfigFactory<TechnologyTreePosFactory> {
    private static object __c_fix_ctor__;
    public TechnologyTreePosFactory() {
        if (__c_fix_ctor__ != null) HotIL.Generated.FixerEx.__FixFunction_4__((HotIL.Fixer)__c_fix_ctor__, this);
    }
}

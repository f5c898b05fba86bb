/*
 * Config record for a special map type, tied to MapSpecialTypeFactory. It exposes an icon name as
 * stored and a name translated from a "##"-prefixed key.
 */
using Core;
using HotIL.Generated;

public class MapSpecialTypeModel : BaseConfig<MapSpecialTypeModel, MapSpecialTypeFactory>
{
    #region Attribute

    private string typeIcon;
    private string name;

    public string TypeIcon
    {
        get
        {
            if (__fix_get_TypeIcon__ != null) return (System.String) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_get_TypeIcon__, this);
            return typeIcon;
        }
    }
    private static object __fix_get_TypeIcon__;

    public string Name
    {
        get
        {
            if (__fix_get_Name__ != null) return (System.String) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_get_Name__, this);
            // Only the name goes through translation; TypeIcon is returned untranslated.
            return Language.Trans("##"+name);
        }
    }
    private static object __fix_get_Name__;
    #endregion
    public MapSpecialTypeModel()
    {
        // Both strings start empty rather than null, and the override runs after they are set.
        typeIcon = string.Empty;
        name = string.Empty;
        if (__c_fix_ctor__ != null) FixerEx.__FixFunction_4__((HotIL.Fixer) __c_fix_ctor__, this);
    }
    private static object __c_fix_ctor__;
}

/*
 * Config record for a map wanted entry, tied to MapWantedFactory. It exposes a type, a translated
 * name, a maximum level and an icon name. Each getter returns the stored value unless its static
 * override object is set, in which case FixerEx supplies the result.
 */
using Core;
using HotIL.Generated;

public class MapWantedModel : BaseConfig<MapWantedModel, MapWantedFactory>
{
    #region Attribute

    private int type;
    private string name;
    private int maxLevel;
    private string icon;

    public int Type
    {
        get
        {
            if (__fix_get_Type__ != null) return FixerEx.__FixFunction_7__((HotIL.Fixer) __fix_get_Type__, this);
            return type;
        }
    }
    private static object __fix_get_Type__;

    public string Name
    {
        get
        {
            if (__fix_get_Name__ != null) return (System.String) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_get_Name__, this);
            // Translates the stored key with a "##" prefix, whereas Icon is returned untranslated.
            return Language.Trans("##" + name);
        }
    }
    private static object __fix_get_Name__;

    public int MaxLevel
    {
        get
        {
            if (__fix_get_MaxLevel__ != null) return FixerEx.__FixFunction_7__((HotIL.Fixer) __fix_get_MaxLevel__, this);
            return maxLevel;
        }
    }
    private static object __fix_get_MaxLevel__;

    public string Icon
    {
        get
        {
            if (__fix_get_Icon__ != null) return (System.String) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_get_Icon__, this);
            return icon;
        }
    }
    private static object __fix_get_Icon__;
    #endregion

    public MapWantedModel()
    {
        // Numbers start at 0 and strings empty rather than null; the override runs after these
        // defaults.
        type = 0;
        name = string.Empty;
        maxLevel = 0;
        icon = string.Empty;
        if (__c_fix_ctor__ != null) FixerEx.__FixFunction_4__((HotIL.Fixer) __c_fix_ctor__, this);
    }
    private static object __c_fix_ctor__;
}

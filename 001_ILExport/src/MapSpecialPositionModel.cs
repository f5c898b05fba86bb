/*
 * Config record for a special map position, tied to MapSpecialPositionFactory through BaseConfig.
 * Each getter first checks a static override object and otherwise derives its value from a private
 * field. The name getters return either translated text or the raw key. The offset getters turn
 * stored integers into float units. The constructor sets every field to zero or an empty string.
 */
using Core;
using HotIL.Generated;

public class MapSpecialPositionModel : BaseConfig<MapSpecialPositionModel, MapSpecialPositionFactory>
{
    #region Attribute

    private ushort type;
    private string mapIcon;
    private int x;
    private int y;
    private string name;
    private ushort specialTypeSid;
    private int offestX;
    private int offestZ;
    private int nameoffestY;
    private int headoffestY;
    private int defenseoffestY;

    public ushort Type
    {
        get
        {
            if (__fix_get_Type__ != null) return FixerEx.__FixFunction_24__((HotIL.Fixer) __fix_get_Type__, this);
            return type;
        }
    }
    private static object __fix_get_Type__;

    public string MapIcon
    {
        get
        {
            if (__fix_get_MapIcon__ != null) return (System.String) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_get_MapIcon__, this);
            return mapIcon;
        }
    }
    private static object __fix_get_MapIcon__;

    public int X
    {
        get
        {
            if (__fix_get_X__ != null) return FixerEx.__FixFunction_7__((HotIL.Fixer) __fix_get_X__, this);
            return x;
        }
    }
    private static object __fix_get_X__;

    public int Y
    {
        get
        {
            if (__fix_get_Y__ != null) return FixerEx.__FixFunction_7__((HotIL.Fixer) __fix_get_Y__, this);
            return y;
        }
    }
    private static object __fix_get_Y__;

    public ushort SpecialTypeSid
    {
        get
        {
            if (__fix_get_SpecialTypeSid__ != null) return FixerEx.__FixFunction_24__((HotIL.Fixer) __fix_get_SpecialTypeSid__, this);
            return specialTypeSid;
        }
    }
    private static object __fix_get_SpecialTypeSid__;

    public string Name
    {
        get
        {
            if (__fix_get_Name__ != null) return (System.String) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_get_Name__, this);
            // Adds the "##" prefix to the stored key before translating it.
            return Language.Trans("##" + name);
        }
    }
    private static object __fix_get_Name__;
    /// <summary>
    /// 策划保留配置
    /// </summary>
    public string NameID
    {
        get
        {
            if (__fix_get_NameID__ != null) return (System.String) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_get_NameID__, this);
            // Returns the stored key as it is, with no prefix and no translation.
            return name;
        }
    }
    private static object __fix_get_NameID__;

    public float OffestX
    {
        get
        {
            if (__fix_get_OffestX__ != null) return FixerEx.__FixFunction_51__((HotIL.Fixer) __fix_get_OffestX__, this);
            // The stored integer is scaled by 0.01, so 150 comes back as 1.5f and -25 as -0.25f.
            // The other offset getters below scale the same way.
            return offestX*0.01f;
        }
    }
    private static object __fix_get_OffestX__;

    public float OffestZ
    {
        get
        {
            if (__fix_get_OffestZ__ != null) return FixerEx.__FixFunction_51__((HotIL.Fixer) __fix_get_OffestZ__, this);
            return offestZ * 0.01f;
        }
    }
    private static object __fix_get_OffestZ__;
    
    public float NameoffestY
    {
        get
        {
            if (__fix_get_NameoffestY__ != null) return FixerEx.__FixFunction_51__((HotIL.Fixer) __fix_get_NameoffestY__, this);
            return nameoffestY * 0.01f;
        }
    }
    private static object __fix_get_NameoffestY__;

    public float HeadoffestY
    {
        get
        {
            if (__fix_get_HeadoffestY__ != null) return FixerEx.__FixFunction_51__((HotIL.Fixer) __fix_get_HeadoffestY__, this);
            return headoffestY * 0.01f;
        }
    }
    private static object __fix_get_HeadoffestY__;

    public float DefenseoffestY
    {
        get
        {
            if (__fix_get_DefenseoffestY__ != null) return FixerEx.__FixFunction_51__((HotIL.Fixer) __fix_get_DefenseoffestY__, this);
            return defenseoffestY * 0.01f;
        }
    }
    private static object __fix_get_DefenseoffestY__;
    #endregion

    public MapSpecialPositionModel()
    {
        type = 0;
        // Strings start empty rather than null, so the name getters always work with a string key.
        mapIcon = string.Empty;
        x = 0;
        y = 0;
        name = string.Empty;
        specialTypeSid = 0;
        offestX = 0;
        offestZ = 0;
        nameoffestY = 0;
        headoffestY = 0;
        defenseoffestY = 0;
        // The override runs after every default is set.
        if (__c_fix_ctor__ != null) FixerEx.__FixFunction_4__((HotIL.Fixer) __c_fix_ctor__, this);
    }
    private static object __c_fix_ctor__;
}

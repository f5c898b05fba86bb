/*
 * Holds one map function button: an image name, a label, a position parsed from a comma-separated
 * string, and a function code. Every value is set once in the constructor and read back through
 * getters. Each getter first checks its static override object. If that object is set, it is
 * passed to FixerEx and its result is returned in place of the field. In the constructor, the
 * override runs after the fields are set.
 */
using System;
using System.Globalization;
using HotIL.Generated;
using UnityEngine;

/// <summary>
/// 地图功能按钮
/// </summary>
public class MapMenuButton
{

    public MapMenuButton(string image,string text,string psStr,byte function)
    {
        imageStr = image;
        textStr = text;
        // psStr must hold at least two comma-separated numbers, parsed with the invariant culture.
        // For example, "1.5,2" gives (1.5, 2, -0.1) on any device locale. A string with no comma
        // throws IndexOutOfRangeException, and a non-numeric part throws FormatException.
        string[] ps = psStr.Split(',');
        position=new Vector3(float.Parse(ps[0], CultureInfo.InvariantCulture),float.Parse(ps[1], CultureInfo.InvariantCulture),-0.1f);
        // The cast does not check the byte, so a code with no named enum member is kept as it is.
        functionEnum = (MapEnumManager.MapFunctionEnum) function;
        if (__c_fix_ctor__ != null) FixerEx.__FixFunction_226__((HotIL.Fixer) __c_fix_ctor__, this, image, text, psStr, function);
    }
    private static object __c_fix_ctor__;

    private readonly string imageStr;
    private readonly string textStr;
    private readonly Vector3 position;
    private readonly MapEnumManager.MapFunctionEnum functionEnum;


    public string ImageStr
    {
        get
        {
            if (__fix_get_ImageStr__ != null) return (System.String) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_get_ImageStr__, this);
            return imageStr;
        }
    }
    private static object __fix_get_ImageStr__;

    public string TextStr
    {
        get
        {
            if (__fix_get_TextStr__ != null) return (System.String) FixerEx.__FixFunction_13__((HotIL.Fixer) __fix_get_TextStr__, this);
            return textStr;
        }
    }
    private static object __fix_get_TextStr__;

    public Vector3 Position
    {
        get
        {
            if (__fix_get_Position__ != null) return FixerEx.__FixFunction_115__((HotIL.Fixer) __fix_get_Position__, this);
            return position;
        }
    }
    private static object __fix_get_Position__;

    public MapEnumManager.MapFunctionEnum FunctionEnum
    {
        get
        {
            if (__fix_get_FunctionEnum__ != null) return FixerEx.__FixFunction_225__((HotIL.Fixer) __fix_get_FunctionEnum__, this);
            return functionEnum;
        }
    }
    private static object __fix_get_FunctionEnum__;
}

/*
 * Factory type that MapSpecialPositionModel names as its config factory. Its constructor only runs
 * the optional override object.
 */
using Core;
using HotIL.Generated;

public class MapSpecialPositionFactory : ConfigFactory<MapSpecialPositionFactory>
{
    public MapSpecialPositionFactory()
    {
        if (__c_fix_ctor__ != null) FixerEx.__FixFunction_4__((HotIL.Fixer) __c_fix_ctor__, this);
    }
    private static object __c_fix_ctor__;
}

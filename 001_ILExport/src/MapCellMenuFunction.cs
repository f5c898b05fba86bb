/*
 * Stores which map function a menu item triggers; the value is editable in the Inspector, defaults
 * to Explain and is exposed through a read-write property.
 */
using UnityEngine;

/// <summary>
/// 对应到功能菜单预制件的每一项身上
/// </summary>
public class MapCellMenuFunction : MonoBehaviour
{
    [SerializeField]
    MapEnumManager.MapFunctionEnum functionEnum = MapEnumManager.MapFunctionEnum.Explain;

    public MapEnumManager.MapFunctionEnum FunctionEnum
    {
        get{
            return functionEnum;
        }
        set{
            functionEnum = value;
        }
    }

}

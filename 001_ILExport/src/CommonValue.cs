/*
 * Holds fixed ids and one timing value as compile-time constants, which the compiler copies into
 * each caller when it builds.
 */
using UnityEngine;
using Core;
//编写数据类时请带上 public class，并用中文注释，给类和变量添加上summary。

// for文 请使用--i
// if条件尽量亲切

public class CommonValue
{
    public const ushort BASE_FIXED_ITEM_ID = 2103;
    public const ushort HALL_MOVE_ID = 2104;
    public const ushort FORCE_GIVEUP_ITEM_ID = 5702;
    public const ushort Rose_ITEM_ID = 5650;
    public const ushort WEREWOLF_SID = 12;
    public const ushort VAMPIRE_SID = 13;
    public const ushort WITCH_SID = 14;

    ///世界boss 采集时间  秒
    public const ushort WORLDBOSS_COLLTIME = 300;
}

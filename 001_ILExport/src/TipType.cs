using UnityEngine;

/// <summary>
/// 提示文字颜色：普通提示与条件不满足的警示
/// </summary>
public static class TipType
{
    /// <summary>
    /// 普通提示（提示的默认颜色）
    /// </summary>
    public static readonly Color Prompt = ColorCC.YELLOW;

    /// <summary>
    /// 警示
    /// </summary>
    public static readonly Color TWO = ColorCC.RED;
}

/*
 * Holds a shared palette of Color32 values that UI code reads by name, each with alpha 255. The
 * fields are static and not readonly, so assigning one changes that color for every later reader.
 */
using UnityEngine;

public static class ColorCC
{

    public static Color32 orangeColor = new Color32(208, 178, 120, 255);

    public static Color32 grayColor = new Color32(154, 159, 163, 255);

    public static Color32 greenColor = new Color32(141, 205, 137, 255);

    public static Color32 redColor = new Color32(177, 12, 12, 255);

    public static Color32 blueColor = new Color32(123, 160, 168, 255);

    public static Color32 goldenColor = new Color32(255, 248, 191, 255);

    /// <summary>
    /// Has the same channel values as greenColor, but it is a separate field, so changing one
    /// leaves the other as it was.
    /// </summary>
    public static Color32 ArrowGreenColor = new Color32(141, 205, 137, 255);

    public static Color32 ArrowBlueColor = new Color32(109, 157, 195, 255);

    public static Color32 ArrowRedColor = new Color32(223, 31, 22, 255);

    public static Color32 ArrowWhiteColor = new Color32(255, 255, 255, 255);

    /// <summary>
    /// Same channel values as ArrowWhiteColor.
    /// </summary>
    public static Color32 whiteColor = new Color32(255, 255, 255, 255);

    public static Color32 borderRedColor = new Color32(220, 9, 9, 255);

    public static Color32 mapcelldarkColor = new Color32(150, 150, 150, 255);

    //新字体颜色
    public static Color32 RED = new Color32(217, 96, 68, 255);

    public static Color32 YELLOW = new Color32(213, 185, 137, 255);

    public static Color32 WHITE = new Color32(230, 230, 230, 255);

    /// <summary>
    /// Same channel values as grayColor, held in its own field.
    /// </summary>
    public static Color32 GRAY = new Color32(154, 159, 163, 255);

    public static Color32 BROWN = new Color32(59, 38, 31, 255);

    public static Color32 GREEN = new Color32(122, 240, 152, 255);

    public static Color32 BUTTON_YELLOW = new Color32(235, 204, 149, 255);

    public static Color32 BUTTON_GREEN = new Color32(207, 240, 178, 255);
}

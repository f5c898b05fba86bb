/*
 * On a click that passes OpenVerify, closes any hint, runs the base open logic, and opens window
 * 314 with a zero id and a building source tag.
 */
using UnityEngine;

/// <summary>
/// 福利中心建筑点击响应
/// </summary>
public class WelfareCentreLocation : FunctionBuildingLocation
{
    public override void OpenWindow()
    {
        base.OpenWindow();
        // The cast boxes the first argument as a ushort rather than an int. In C#, unboxing
        // requires the exact type.
        UIManager.Instance.ShowWindow((WINDOW_DEF)314, new object[] { (ushort)0, ActivityCommonWindow.OpenSource.Building });
    }


    public override void OnClick()
    {
        GetComponent<HintEmlent>()?.CloseHint();
        if (OpenVerify())
        {
            OpenWindow();
        }
    }
}

/*
 * On a click that passes OpenVerify, closes any hint, runs the base open logic, and opens window
 * 280 tagged with the building as its source.
 */
using UnityEngine;

/// <summary>
/// 排行榜建筑点击响应
/// </summary>
public class RankLocation : FunctionBuildingLocation
{
    public override void OpenWindow()
    {
        base.OpenWindow();
        UIManager.Instance.ShowWindow((WINDOW_DEF)280, new object[] { RankWindow.OpenSource.Building });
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

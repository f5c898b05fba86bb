/*
 * On a click that passes OpenVerify, closes any hint, runs the base open logic, and opens window
 * 367.
 */
using UnityEngine;

/// <summary>
/// 限时礼包建筑点击响应
/// </summary>
public class TimeGiftLocation : FunctionBuildingLocation
{
    public override void OpenWindow()
    {
        base.OpenWindow();
        UIManager.Instance.ShowWindow((WINDOW_DEF)367);
    }

    /// <summary>
    /// Empty override, so the base Start logic never runs for this building.
    /// </summary>
    protected override void Start()
    {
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

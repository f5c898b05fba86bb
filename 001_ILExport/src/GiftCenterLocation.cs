/*
 * On a click that passes OpenVerify, closes any hint on the building, runs the base open logic,
 * and opens window 310 tagged with the building as its source.
 */
using UnityEngine;

/// <summary>
/// 礼包中心建筑点击响应
/// </summary>
public class GiftCenterLocation : FunctionBuildingLocation
{
    public override void OpenWindow()
    {
        base.OpenWindow();
        UIManager.Instance.ShowWindow((WINDOW_DEF)310, new object[] { TimeLimitWindow.OpenSource.Building });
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

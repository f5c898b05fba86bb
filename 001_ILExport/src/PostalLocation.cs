/*
 * Clicking skips OpenVerify: after the base open logic, it calls Android's ShowFaq with the
 * player's user id and name.
 */
using UnityEngine;

/// <summary>
/// 邮局建筑点击响应
/// </summary>
public class PostalLocation : FunctionBuildingLocation
{
    public override void OpenWindow()
    {
        base.OpenWindow();
        NativeSDKManager.Instance.CallAndroid("ShowFaq", Player.Instance.UserID.ToString(), Player.Instance.Name);
    }

    public override void OnClick()
    {
        OpenWindow();
    }
}

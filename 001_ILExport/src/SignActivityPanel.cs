/*
 * Sign-in panel whose SetActivity does nothing, so it shows only what its prefab contains. Create
 * instantiates that prefab with no parent and returns its component.
 */
using Core;
using UnityEngine;

/// <summary>
/// 签到活动面板
/// </summary>
public class SignActivityPanel : CommonActivityPanel
{
    #region 私有成员
    /// <summary>
    /// 滚动区域
    /// </summary>
    UIScrollRect rect;
    #endregion

    #region 公共方法
    /// <summary>
    /// 配置活动
    /// </summary>
    /// <param name="activity"></param>
    public override void SetActivity(ActivityType activity)
    {

    }
    #endregion

    #region 创建面板
    /// <summary>
    /// 创建面板
    /// </summary>
    /// <returns></returns>
    public static SignActivityPanel Create()
    {
        GameObject panel = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Activity/CommonActivity/Sign/SignActivityPanel.prefab", null, false);
        SignActivityPanel ui = panel.GetComponent<SignActivityPanel>();
        return ui;
    }
    #endregion
}

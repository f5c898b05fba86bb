/*
 * Main base location in the main scene. A click that passes OpenVerify opens the window on its
 * Upgrade page immediately and then dispatches a pre-open focus command. Returning from that
 * window restores the saved scene position and scale.
 */
using UnityEngine;

/// <summary>
/// 主基地。
/// </summary>
public class CenterbaseBuildingLocation : UpgradableFunctionBuildingLocation
{
    /// <summary>
    /// 默认打开主基地界面页。
    /// </summary>
    public const CenterbaseWindow.PageIndex DefaultPage = CenterbaseWindow.PageIndex.Upgrade;

    /// <summary>
    /// 打开城市窗口。
    /// </summary>
    public override void OpenWindow()
    {
        OpenWindow(DefaultPage);
    }

    /// <summary>
    /// 打开城市窗口并跳转到指定窗口页签。
    /// </summary>
    public void OpenWindow(CenterbaseWindow.PageIndex page)
    {
        //清除焦点类指示。
        Core.CMDCenter.DispatchCmd(CMDDef.MainScene_HintFoucsBuilding);
        //打开窗口。
        UIManager.Instance.ShowWindow(WINDOW_DEF.CenterbaseWindow, (int)page);
        //场景视角平移到目标建筑。
        BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
        // The offset is passed negated, matching the barracks and arsenal.
        Core.CMDCenter.DispatchCmd(CMDDef.MainScene_FoucsBuilding, new BuildingFoucsMask.FoucsArgment(this.transform, args.Size, -args.Offset, WINDOW_DEF.CenterbaseWindow));
    }

    #region 建筑事件
    /// <summary>
    /// 点击建筑
    /// </summary>
    public override void OnClick()
    {
        UnityEngine.Debug.LogFormat("建筑被点击：{0}", _type.ToString());
        GetComponent<HintEmlent>()?.CloseHint();
        if (OpenVerify(true))
        {
            // The window opens before the focus command, and no focus-complete override exists
            // here to open it again.
            OpenWindow();
            BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
            Core.CMDCenter.DispatchCmd(CMDDef.MainScene_PreOpenBuilding, new BuildingOpenArgment(base._type, 0, base.transform.position,
               args.Size, args.Offset, 0.0005f, 0.25f));

        }
    }

    protected override void HandleBackFromBuildingWindow(UIWindow window)
    {
        // Only the main base window triggers the scene restore.
        if (window.Key.Sid == (ushort)WINDOW_DEF.CenterbaseWindow)
        {
            BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
            // Location number 0 and the fixed values 0.001f and 1f accompany SceneLT and
            // SceneScale.
            Core.CMDCenter.DispatchCmd(CMDDef.MainScene_RecoverBuildingState, _type, 0, this.transform.position,
                args.SceneLT, args.SceneScale, 0.001f, 1f);
        }
    }
    #endregion
}

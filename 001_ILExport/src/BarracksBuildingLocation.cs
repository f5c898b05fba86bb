/// <summary>
/// 兵营。
/// </summary>
public class BarracksBuildingLocation : UpgradableFunctionBuildingLocation
{
    /// <summary>
    /// 默认打开兵营界面页。
    /// </summary>
    public const BarracksWindow.PageIndex DefaultPage = BarracksWindow.PageIndex.Upgrade;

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
    public void OpenWindow(BarracksWindow.PageIndex page)
    {
        //清除焦点类指示。
        Core.CMDCenter.DispatchCmd(CMDDef.MainScene_HintFoucsBuilding);
        //打开窗口。
        UIManager.Instance.ShowWindow(WINDOW_DEF.BarracksWindow, (int)page);
        //场景视角平移到目标建筑。
        BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
        // The offset is passed negated, as in the arsenal and main base locations.
        Core.CMDCenter.DispatchCmd(CMDDef.MainScene_FoucsBuilding, new BuildingFoucsMask.FoucsArgment(this.transform, args.Size, -args.Offset, WINDOW_DEF.BarracksWindow));
    }

    #region 建筑事件
    /// <summary>
    /// 点击建筑
    /// </summary>
    public override void OnClick()
    {
        UnityEngine.Debug.LogFormat("建筑被点击：{0}", _type.ToString());
        GetComponent<HintEmlent>()?.CloseHint();
        // OpenVerify(true) gates both steps; when it fails, only the hint has been closed.
        if (OpenVerify(true))
        {
            // Here the window opens at once, before the pre-open focus command is dispatched,
            // unlike the battalion locations, which wait for focus completion.
            OpenWindow();
            BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
            Core.CMDCenter.DispatchCmd(CMDDef.MainScene_PreOpenBuilding, new BuildingOpenArgment(base._type, 0, base.transform.position,
               args.Size, args.Offset, 0.0005f, 0.25f));
            

        }
    }

    protected override void HandleBackFromBuildingWindow(UIWindow window)
    {
        // Returning from any other window leaves the scene as it is; only the barracks window
        // restores the saved scene position and scale.
        if (window.Key.Sid == (ushort)WINDOW_DEF.BarracksWindow)
        {
            BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
            // The recover command passes location number 0 and fixed values 0.001f and 1f along
            // with SceneLT and SceneScale.
            Core.CMDCenter.DispatchCmd(CMDDef.MainScene_RecoverBuildingState, _type, 0, this.transform.position,
                args.SceneLT, args.SceneScale, 0.001f, 1f);
        }
    }
    #endregion
}

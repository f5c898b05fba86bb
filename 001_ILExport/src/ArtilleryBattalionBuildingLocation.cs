/*
 * Artillery battalion location in the main scene. A click that passes OpenVerify dispatches a
 * pre-open focus command, and the window opens on the recruit page only when
 * HandleBuildingFoucsComplete reports this building type. OpenWindow(page) clears focus hints,
 * shows the window on that page and asks the scene to focus the building. Closing the artillery
 * window restores the saved scene position and scale.
 */
using UnityEngine;

/// <summary>
///  炮兵营。
/// </summary>
public class ArtilleryBattalionBuildingLocation : TrainingBuildingLocation
{
    /// <summary>
    /// 默认打开炮兵营界面页。
    /// </summary>
    public const ArtilleryBattalionWindow.PageIndex DefaultPage = ArtilleryBattalionWindow.PageIndex.ArmyRecruit;


    /// <summary>
    /// 打开城市窗口。
    /// </summary>
    public override void OpenWindow()
    {
        // Unlike the arsenal, the inherited OpenWindow is not called here.
        OpenWindow(DefaultPage); 
    }

    /// <summary>
    /// 打开城市窗口并跳转到指定窗口页签。
    /// </summary>
    public void OpenWindow(ArtilleryBattalionWindow.PageIndex page)
    {
        //清除焦点类指示。
        Core.CMDCenter.DispatchCmd(CMDDef.MainScene_HintFoucsBuilding);
        //打开窗口。
        UIManager.Instance.ShowWindow(WINDOW_DEF.ArtilleryBattalionWindow, (int)page);
        //场景视角平移到目标建筑。
        BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
        // The offset is passed unchanged, not negated.
        Core.CMDCenter.DispatchCmd(CMDDef.MainScene_FoucsBuilding, new BuildingFoucsMask.FoucsArgment(this.transform, args.Size, args.Offset, WINDOW_DEF.ArtilleryBattalionWindow));
    }

    #region 建筑事件
    /// <summary>
    /// 点击建筑
    /// </summary>
    public override void OnClick()
    {
        Debug.LogFormat("建筑被点击：{0}", _type.ToString());
        GetComponent<HintEmlent>()?.CloseHint();
        if (OpenVerify(true))
        {
            BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
            // The window is opened later, from HandleBuildingFoucsComplete, once focusing ends.
            Core.CMDCenter.DispatchCmd(CMDDef.MainScene_PreOpenBuilding, new BuildingOpenArgment(base._type, 0, base.transform.position,
               args.Size, args.Offset, 0.0005f, 0.25f));

        }
    }

    protected override void HandleBackFromBuildingWindow(UIWindow window)
    {
        if (window.Key.Sid == (ushort)WINDOW_DEF.ArtilleryBattalionWindow)
        {
            BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
            Core.CMDCenter.DispatchCmd(CMDDef.MainScene_RecoverBuildingState, _type, 0, this.transform.position,
                args.SceneLT, args.SceneScale, 0.001f, 1f);
        }
    }
    protected override void HandleBuildingFoucsComplete(BuildingType buildingType, byte locNumber)
    {
        // Focus completion arrives for any building type; only this one opens the window.
        if (buildingType == this._type)
        {
            OpenWindow();
        }
    }
    #endregion
}

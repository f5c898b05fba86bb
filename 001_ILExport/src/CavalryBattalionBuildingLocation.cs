/*
 * Cavalry battalion location in the main scene. A click that passes OpenVerify sends a pre-open
 * focus command; the window then opens on the recruit page when HandleBuildingFoucsComplete
 * reports this building type. OpenWindow(page) clears focus hints, shows the cavalry window on
 * that page and requests camera focus on the building. Returning from the cavalry window restores
 * the saved scene position and scale.
 */
using UnityEngine;

/// <summary>
///  骑兵营。
/// </summary>
public class CavalryBattalionBuildingLocation : TrainingBuildingLocation
{
    /// <summary>
    /// 默认打开骑兵营界面页。
    /// </summary>
    public const CavalryBattalionWindow.PageIndex DefaultPage = CavalryBattalionWindow.PageIndex.ArmyRecruit;


    /// <summary>
    /// 打开城市窗口。
    /// </summary>
    public override void OpenWindow()
    {
        // Opens straight to the default page without running the inherited OpenWindow.
        OpenWindow(DefaultPage); 
    }

    /// <summary>
    /// 打开城市窗口并跳转到指定窗口页签。
    /// </summary>
    public void OpenWindow(CavalryBattalionWindow.PageIndex page)
    {
        //清除焦点类指示。
        Core.CMDCenter.DispatchCmd(CMDDef.MainScene_HintFoucsBuilding);
        //打开窗口。
        UIManager.Instance.ShowWindow(WINDOW_DEF.CavalryBattalionWindow, (int)page);
        //场景视角平移到目标建筑。
        BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
        // The offset is passed unchanged, as in the artillery location.
        Core.CMDCenter.DispatchCmd(CMDDef.MainScene_FoucsBuilding, new BuildingFoucsMask.FoucsArgment(this.transform, args.Size, args.Offset, WINDOW_DEF.CavalryBattalionWindow));
    }

    #region 建筑事件
    /// <summary>
    /// 点击建筑
    /// </summary>
    public override void OnClick()
    {
        UnityEngine.Debug.LogFormat("建筑被点击：{0}", _type.ToString());
        GetComponent<HintEmlent>()?.CloseHint();
        // When verification fails nothing is dispatched; otherwise the window waits for focus
        // completion.
        if (OpenVerify(true))
        {
            BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
            Core.CMDCenter.DispatchCmd(CMDDef.MainScene_PreOpenBuilding, new BuildingOpenArgment(base._type, 0, base.transform.position,
               args.Size, args.Offset, 0.0005f, 0.25f));

        }
    }

    protected override void HandleBackFromBuildingWindow(UIWindow window)
    {
        // Other windows closing leave the scene untouched.
        if (window.Key.Sid == (ushort)WINDOW_DEF.CavalryBattalionWindow)
        {
            BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
            Core.CMDCenter.DispatchCmd(CMDDef.MainScene_RecoverBuildingState, _type, 0, this.transform.position,
                args.SceneLT, args.SceneScale, 0.001f, 1f);
        }
    }
    protected override void HandleBuildingFoucsComplete(BuildingType buildingType, byte locNumber)
    {
        // Focus completion for other building types is ignored.
        if (buildingType == this._type)
        {
            OpenWindow();
        }
    }
    #endregion
}

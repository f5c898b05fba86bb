/*
 * Warehouse building in the main scene. A click that passes OpenVerify opens the warehouse window
 * and dispatches scene commands that focus on the building. Returning from that window dispatches
 * a command that restores the scene.
 */
using UnityEngine;
using Core;


public class WarehouseBuildingLocation : UpgradableFunctionBuildingLocation
{

    /// <summary>
    /// Page used by the parameterless OpenWindow, and therefore by clicks.
    /// </summary>
    public const WarehouseWindow.PageIndex DefaultPage = WarehouseWindow.PageIndex.Upgrade;

    public override void OpenWindow()
    {
        OpenWindow(DefaultPage);
    }

    public void OpenWindow(WarehouseWindow.PageIndex page)
    {
        // Dispatched before the window is shown; the focus command follows with the offset
        // negated.
        CMDCenter.DispatchCmd("MainScene_HintFoucsBuilding");

        UIManager.Instance.ShowWindow(WINDOW_DEF.WarehouseWindow, (int)page);

        var fargs = GetComponent<BuildingFocusArgments>();
        CMDCenter.DispatchCmd("MainScene_FoucsBuilding", new BuildingFoucsMask.FoucsArgment(this.transform, fargs.Size, -fargs.Offset, WINDOW_DEF.WarehouseWindow));
    }

    public override void OnClick()
    {
        Debug.LogFormat("建筑被点击：{0}", this._type.ToString());

        // Any guide hint on this object is closed before the window opens.
        var guide = GetComponent<HintEmlent>();
        if (guide != null)
            guide.CloseHint();

        if (OpenVerify(true))
        {
            OpenWindow();
            var args = GetComponent<BuildingFocusArgments>();
            CMDCenter.DispatchCmd("MainScene_PreOpenBuilding", new BuildingOpenArgment(this._type, 0, transform.position,
                args.Size, args.Offset, 0.0005f, 0.25f));
        }
    }

    protected override void HandleBackFromBuildingWindow(UIWindow window)
    {
        // Only a return from the warehouse window restores the scene; other windows are ignored.
        if (((Sample)window.Key).Sid == (int)WINDOW_DEF.WarehouseWindow)
        {
            var args = GetComponent<BuildingFocusArgments>();
            CMDCenter.DispatchCmd("MainScene_RecoverBuildingState", _type, 0, this.transform.position,
                args.SceneLT, args.SceneScale, 0.001f, 1f);
        }
    }
}

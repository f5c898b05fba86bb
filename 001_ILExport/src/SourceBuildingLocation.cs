/*
 * Opens the window for the resource building slot given by _locNumber. If the city has a building
 * in that slot, the upgrade window opens at the requested page with that building. Otherwise the
 * build window opens for the empty slot. Both paths dispatch a focus command with the offset
 * negated. On return from either window, the scene is restored only when the closed window refers
 * to this slot.
 */
using Core;
using UnityEngine;

public class SourceBuildingLocation : UpgradableSourceBuildingLocation
{
    public const SourceBuildingWindow.PageIndex DefaultPage = SourceBuildingWindow.PageIndex.Upgrade;

    public override void OpenWindow()
    {
        OpenWindow(DefaultPage);
    }

    public void OpenWindow(SourceBuildingWindow.PageIndex page)
    {
        CMDCenter.DispatchCmd(CMDDef.MainScene_HintFoucsBuilding);
        // A null result means the slot is empty, which decides between the upgrade and build
        // windows.
        SourceBuilding building = Player.Instance.City.GetSourceBuilding(_locNumber);
        if (building != null)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.SourceBuildingWindow, (int)page, building);
            BuildingFocusArgments focus = GetComponent<BuildingFocusArgments>();
            CMDCenter.DispatchCmd(CMDDef.MainScene_FoucsBuilding, new BuildingFoucsMask.FoucsArgment(transform, focus.Size, -focus.Offset, WINDOW_DEF.SourceBuildingWindow));
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.SourceBuildingBuildWindow, _locNumber);
            BuildingFocusArgments focus = GetComponent<BuildingFocusArgments>();
            CMDCenter.DispatchCmd(CMDDef.MainScene_FoucsBuilding, new BuildingFoucsMask.FoucsArgment(transform, focus.Size, -focus.Offset, WINDOW_DEF.SourceBuildingBuildWindow));
        }
    }

    protected override void HandleBackFromBuildingWindow(UIWindow window)
    {
        SourceBuilding destSourceBuilding = null;
        WINDOW_DEF windowId = (WINDOW_DEF)window.Key.Sid;
        if (windowId == WINDOW_DEF.SourceBuildingWindow)
        {
            // The building is read back from the closed window; several locations receive this
            // callback, and only the one whose slot matches restores the scene.
            destSourceBuilding = (window as SourceBuildingWindow).BuildingData as SourceBuilding;
            if (destSourceBuilding != null && destSourceBuilding.LocNumber == _locNumber)
            {
                BuildingFocusArgments focus = GetComponent<BuildingFocusArgments>();
                CMDCenter.DispatchCmd(CMDDef.MainScene_RecoverBuildingState, (BuildingType)destSourceBuilding.Sid, destSourceBuilding.LocNumber, this.transform.position, focus.SceneLT,
                    focus.SceneScale, 0.001f, 1f);
            }
        }
        else if (windowId == WINDOW_DEF.SourceBuildingBuildWindow)
        {
            // The build window has no building yet, so the recover command below uses the fixed
            // FaMuChang type with this slot number.
            if ((window as SourceBuildingBuildWindow).LocNumber == _locNumber)
            {
                BuildingFocusArgments focus = GetComponent<BuildingFocusArgments>();
                CMDCenter.DispatchCmd(CMDDef.MainScene_RecoverBuildingState, BuildingType.FaMuChang, _locNumber, this.transform.position, focus.SceneLT,
                    focus.SceneScale, 0.001f, 1f);
            }
        }
    }
}

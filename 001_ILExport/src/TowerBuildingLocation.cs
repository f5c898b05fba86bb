/*
 * Opens the tower window through the scene's focus commands. A verified click dispatches
 * MainScene_PreOpenBuilding, and a focus-complete callback for this building type calls
 * OpenWindow. Returning from the tower window dispatches MainScene_RecoverBuildingState. Each of
 * these steps reads size and offset data from a BuildingFocusArgments on the same GameObject.
 */
using UnityEngine;
using Core;

public class TowerBuildingLocation : UpgradableFunctionBuildingLocation
{
    public const TowerWindow.PageIndex DefaultPage = TowerWindow.PageIndex.Upgrade;


    public override void OpenWindow()
    {
		OpenWindow(TowerWindow.PageIndex.Upgrade);
    }

    public void OpenWindow(TowerWindow.PageIndex page)
    {
        CMDCenter.DispatchCmd(CMDDef.MainScene_HintFoucsBuilding);
        UIManager.Instance.ShowWindow(WINDOW_DEF.TowerWindow, (int)page);
        // GetComponent returns null when no BuildingFocusArgments is attached, and reading
        // args.Size would then throw.
        var args = this.GetComponent<BuildingFocusArgments>();
        CMDCenter.DispatchCmd(CMDDef.MainScene_FoucsBuilding, new BuildingFoucsMask.FoucsArgment(this.transform, args.Size, args.Offset, WINDOW_DEF.TowerWindow));
    }

    public override void OnClick()
    {
        Debug.LogFormat("建筑被点击：{0}", _type.ToString());
        // Any hint on this building is closed first; the ?. operator skips this when no HintEmlent
        // is found.
        GetComponent<HintEmlent>()?.CloseHint();
        if (OpenVerify())
        {
            var args = this.GetComponent<BuildingFocusArgments>();
			CMDCenter.DispatchCmd(CMDDef.MainScene_PreOpenBuilding, new BuildingOpenArgment(_type, 0, this.transform.position, args.Size, args.Offset, 0.0005f, 0.25f));
        }
    }

    protected override void HandleBackFromBuildingWindow(UIWindow window)
    {
        // window.Key must be a Sample. Returns from other windows are ignored by comparing its Sid
        // with TowerWindow.
        if (((Sample)window.Key).Sid == (int)WINDOW_DEF.TowerWindow)
        {
            var args = this.GetComponent<BuildingFocusArgments>();
			CMDCenter.DispatchCmd(CMDDef.MainScene_RecoverBuildingState, _type, 0, this.transform.position, args.SceneLT, args.SceneScale, 0.001f, 1f);
        }
    }
    
    protected override void HandleBuildingFoucsComplete(BuildingType buildingType, byte locNumber)
    {
        if (buildingType == _type)
        {
            OpenWindow();
        }
    }
}

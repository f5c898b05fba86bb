/*
 * Opens the infantry battalion window in two steps. A verified click dispatches a pre-open focus
 * command. When the scene reports focus complete for this building type, the window opens on the
 * recruit page under a focus mask. Closing that window dispatches a recover command built from the
 * building's focus arguments.
 */
using Core;
using UnityEngine;

public class InfantryBattalionBuildingLocation : TrainingBuildingLocation
{

	public const InfantryBattalionWindow.PageIndex DefaultPage = InfantryBattalionWindow.PageIndex.ArmyRecruit;


	public override void OpenWindow()
	{
		OpenWindow(DefaultPage);
	}

	/// <summary>
	/// 打开窗口
	/// </summary>
	public void OpenWindow(InfantryBattalionWindow.PageIndex page)
	{
		CMDCenter.DispatchCmd(CMDDef.MainScene_HintFoucsBuilding);
		UIManager.Instance.ShowWindow(WINDOW_DEF.InfantryBattalionWindow, (int)page);
		BuildingFocusArgments focus = GetComponent<BuildingFocusArgments>();
		// The focus offset is passed as is here, not negated.
		CMDCenter.DispatchCmd(CMDDef.MainScene_FoucsBuilding, new BuildingFoucsMask.FoucsArgment(transform, focus.Size, focus.Offset, WINDOW_DEF.InfantryBattalionWindow));
	}

	public override void OnClick()
	{
		Debug.LogFormat("建筑被点击：{0}", _type.ToString());
		GetComponent<HintEmlent>()?.CloseHint();
        if (OpenVerify(true))
        {
            BuildingFocusArgments focus = GetComponent<BuildingFocusArgments>();
            // Location number is fixed at 0, matching the 0 later sent in the recover command.
            CMDCenter.DispatchCmd(CMDDef.MainScene_PreOpenBuilding, new BuildingOpenArgment(_type, 0, this.transform.position, focus.Size, focus.Offset,0.0005f,0.25f));
        }
	}

	protected override void HandleBackFromBuildingWindow(UIWindow window)
	{
		if (window.Key.Sid == (ushort)WINDOW_DEF.InfantryBattalionWindow)
		{
			BuildingFocusArgments focus = GetComponent<BuildingFocusArgments>();
			CMDCenter.DispatchCmd(CMDDef.MainScene_RecoverBuildingState, _type, 0, this.transform.position, focus.SceneLT,
				focus.SceneScale, 0.001f, 1f);
		}
	}

	protected override void HandleBuildingFoucsComplete(BuildingType buildingType, byte locNumber)
	{
		// Focus-complete events for other building types are ignored.
		if (buildingType != _type) return;
		OpenWindow();
	}
}

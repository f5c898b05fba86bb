/*
 * Builds the city hall window as two pages: a detail panel and an upgrade panel for the city hall
 * building, which is taken from the player's city when the window object is created. Start labels
 * the two tab buttons and registers build-complete commands that refresh the title with the
 * building's name and level. It also attaches a guide to the back button while one guide step is
 * unfinished. Switching tabs toggles the background color and the enter and exit animations, and
 * the final close sends a command back to the main scene.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 市政厅主界面
/// </summary>
public class CenterbaseWindow : BasePageWindow
{
    public enum PageIndex
    {
        Detail, Upgrade    
    }

    /// <summary>
    /// Read once as the window object is created, so the player and city must already exist by
    /// then.
    /// </summary>
    protected Building buildingData = Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing);

    protected override void Awake()
    {
        base.Awake();
		_allowPlayEnterAnimation = _allowPlayExitAnimation = true;
    }

    protected override void Start()
    {
		((btngroup.buttons[0]).transform.Find("Text")).GetComponent<Text>().text = Language.Trans("##1108");
		((btngroup.buttons[1]).transform.Find("Text")).GetComponent<Text>().text = Language.Trans("##1109");

		// Both build-complete commands refresh the title, but only when the finished building is
		// this one.
		this.RegistCmd("Building_BuildComplete", false);
		this.RegistCmd("Building_BuildCompleteByCoin", false);
		this.titleText.text = Language.Trans("##1133", buildingData.Name, buildingData.Level);

		base.Start();

        if (!GuideTriggerControl.Instance.IsCompleteGuide(GuideEnum.STEP_LADY_GAME))
        {
            var guide = GuideTrigger.Attach(backButton.gameObject);
            guide.GuideID = GuideEnum.STEP_LADY_GAME;
            guide.NeedShowDialogue = false;
        }

		Player.Instance.GuideCensusManager.SendCensus(GuideCensusManager.UpCityClick);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "Building_BuildComplete" || cmd == "Building_BuildCompleteByCoin")
        {
            var batchId = args[0] as BuildingBuildInfo;
            if (batchId.BuildingId == buildingData.Id)
                this.titleText.text = Language.Trans("##1133", buildingData.Name, buildingData.Level);
        }
    }

    protected override void ButtonGroupHandler(RadioButton btn)
    {
        base.ButtonGroupHandler(btn);

        // Index 1 is the upgrade page, which gets a clear background with animations; the detail
        // page gets a white background and no animations.
        if (btngroup.SelectButton.Index == 1) {
			background.color = Color.clear;
			_allowPlayExitAnimation = _allowPlayEnterAnimation = true;
		} else {
			background.color = Color.white;
			_allowPlayExitAnimation = _allowPlayEnterAnimation = false;
		}
    }

    protected override GameObject InitCreatePage(int index)
    {
        GameObject page = null;

        switch ((PageIndex)index)
        {
            case PageIndex.Detail:
                page = CityHallDetailPanel.ShowGameObject(transform);
                break;

            case PageIndex.Upgrade:
                page = BuildingUpgradePanel.ShowGameObject(transform);
                page.GetComponent<BuildingUpgradePanel>().SetBuildingData(buildingData);
                break;
        }

        return page;
    }

    public override void RealyClose()
    {
        base.RealyClose();
        CMDCenter.DispatchCmd(CMDDef.MainScene_BackFromBuildingWindow, this);
    }

    protected override void OnEnterCompleted()
    {
        base.OnEnterCompleted();

        SingletonBehaviour<AudioManager>.Instance.PlaySound("Audio/Buildings/BuildingCenterbase_Enter.wav");
    }
}

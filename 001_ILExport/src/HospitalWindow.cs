/*
 * Runs the hospital's building window with three tabs, a bed page, a tent page and an upgrade
 * page, all given the same Building taken from the player's city. Unlike the battalion windows,
 * the building is kept as a plain Building without a cast. Start labels the three buttons,
 * registers both build-complete commands and sets the title before base Start. Build-complete
 * commands for this hospital update the title, and closing the window reports back to the main
 * scene.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
//医院
public class HospitalWindow : BasePageWindow
{
    /// <summary>
    /// InitCreatePage casts its int to this enum: 0 creates the bed panel, 1 the tent panel and 2
    /// the upgrade panel.
    /// </summary>
    public enum PageIndex
    {
        Bed,
        Tent,
        Upgrade
    }

    protected Building buildingData = Player.Instance.City.GetFuncBuilding(BuildingType.YiYuan);
    protected override void Awake()
    {
        base.Awake();
        _allowPlayEnterAnimation = _allowPlayExitAnimation = true;
    }
    protected override void Start()
    {
        btngroup.buttons[0].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1106");
        btngroup.buttons[1].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1107");
        btngroup.buttons[2].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1109");
        this.RegistCmd("Building_BuildComplete");
        this.RegistCmd("Building_BuildCompleteByCoin");
       // The title is built from the building's name and level through the same translation key
       // that HandlerCmd uses later.
       titleText.text = Language.Trans("##1133", buildingData.Name, buildingData.Level);
        base.Start();
    }
    protected override GameObject InitCreatePage(int index)
    {
        GameObject result = null;
        // If the index is outside 0 to 2, no case matches and null is returned.
        switch ((PageIndex)index)
        {
            case PageIndex.Bed:
                result = HospitalBedPanel.ShowGameObject(transform);
                result.GetComponent<HospitalBedPanel>().SetBuildingData(buildingData);
                break;
            case PageIndex.Tent:
                result = HospitalTentPanel.ShowGameObject(transform);
                result.GetComponent<HospitalTentPanel>().SetBuildingData(buildingData);
                break ;
            case PageIndex.Upgrade:
                result = BuildingUpgradePanel.ShowGameObject(transform);
                result.GetComponent<BuildingUpgradePanel>().SetBuildingData(buildingData);
                break;
        }
        return result;
    }
    protected override void ButtonGroupHandler(RadioButton btn)
    {
        base.ButtonGroupHandler(btn);
        // Here the third button (index 2) is the one that clears the background and enables
        // animations; the bed and tent buttons both get white and no animations.
        if (btngroup.SelectButton.Index == 2)
        {
            background.color = Color.clear;
            _allowPlayExitAnimation = _allowPlayEnterAnimation = true;
        }
        else
        {
            background.color = Color.white;
            _allowPlayExitAnimation = _allowPlayEnterAnimation = false;
        }
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Building_BuildComplete" || cmd == "Building_BuildCompleteByCoin")
        {
            // The Id comparison restricts the title refresh to this hospital's own build
            // completions.
            if ((args[0] as BuildingBuildInfo).BuildingId == buildingData.Id)
            {
                titleText.text = Language.Trans("##1133", buildingData.Name, buildingData.Level);
            }
        }

    }
    public override void RealyClose()
    {
        base.RealyClose();
        // The main-scene command is raised only after the base close has run.
        CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", this);
    }

    protected override void OnEnterCompleted()
    {
        base.OnEnterCompleted();
        AudioManager.Instance.PlaySound("Audio/Buildings/BuildingHospital_Enter.wav", 1);
    }
}

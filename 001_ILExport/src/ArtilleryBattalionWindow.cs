/*
 * Drives the artillery battalion's two-tab building window, with a recruit page and an upgrade
 * page that are both bound to one building record taken from the player's city. Start labels the
 * tabs, subscribes to both build-complete commands and sets the title, then calls the base Start.
 * A build-complete command for this building refreshes the title, and closing the window notifies
 * the main scene.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

//炮营
public class ArtilleryBattalionWindow : BasePageWindow
{

    public enum PageIndex
    {
        ArmyRecruit,
        Upgrade
    }

    /// <summary>
    /// This initializer runs when the component is constructed, before Awake; the as-cast leaves
    /// the field null if the city's artillery building is not a BattalionBuilding.
    /// </summary>
    protected BattalionBuilding buildingData = Player.Instance.City.GetFuncBuilding(BuildingType.PaoBingYing) as BattalionBuilding;
    protected override void Awake()
    {
        base.Awake();
        _allowPlayEnterAnimation = _allowPlayExitAnimation = true;
    }
    protected override void Start()
    {
        btngroup.buttons[0].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1108");
        btngroup.buttons[1].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1109");
        this.RegistCmd("Building_BuildComplete");
        this.RegistCmd("Building_BuildCompleteByCoin");
        titleText.text = Language.Trans("##1133", buildingData.Name, buildingData.Level);
        base.Start();
    }


    protected override void ButtonGroupHandler(RadioButton btn)
    {
        base.ButtonGroupHandler(btn);
        // Selecting the second button (index 1) clears the background and turns the enter and exit
        // animations on; any other selection restores a white background and turns them off.
        if (btngroup.SelectButton.Index == 1)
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
    protected override GameObject InitCreatePage(int index)
    {
        GameObject result = null;
        // The int is cast to PageIndex, so 0 builds the recruit panel and 1 the upgrade panel; any
        // other index matches no case and returns null.
        switch ((PageIndex)index)
        {
            case PageIndex.ArmyRecruit:
                result = ArmyRecruitPanel.ShowGameObject(transform);
                result.GetComponent<ArmyRecruitPanel>().SetBuildingData(buildingData);
                break;
            case PageIndex.Upgrade:
                result = BuildingUpgradePanel.ShowGameObject(transform);
                result.GetComponent<BuildingUpgradePanel>().SetBuildingData(buildingData);
                break;
        }
        return result;
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Building_BuildComplete" || cmd == "Building_BuildCompleteByCoin")
        {
            // Commands for other buildings are ignored; a match rebuilds the title from
            // buildingData's current name and level.
            if ((args[0] as BuildingBuildInfo).BuildingId == buildingData.Id)
            {
                titleText.text = Language.Trans("##1133", buildingData.Name, buildingData.Level);
            }
        }

    }
    public override void RealyClose()
    {
        base.RealyClose();
        // Sent after the base close, with this window as the argument.
        CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", this);
    }

    protected override void OnEnterCompleted()
    {
        base.OnEnterCompleted();
        AudioManager.Instance.PlaySound("Audio/Buildings/BuildingArtilleryBattalion_Enter.wav", 1);
    }
}

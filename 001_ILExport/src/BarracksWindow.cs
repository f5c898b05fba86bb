/*
 * A four-tab barracks window, in PageIndex order, that relies on BasePageWindow for tabs and
 * animations. Start labels the tabs, registers for build-completion commands and puts the
 * building's name and level in the title, then base.Start selects the opening tab. Tab switches
 * build pages through InitCreatePage and toggle the background and animation flags. Completion
 * commands refresh the title, and the final close notifies the main scene.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
using System;

public class BarracksWindow : BasePageWindow
{
    public enum PageIndex
    {
        Troops,//部队
        Army,//军队
        Defense,//防御阵型
        Upgrade,//升级
    }

    /// <summary>
    /// Looked up once, when the window object is created; the title and the upgrade page both read
    /// this same Building instance.
    /// </summary>
    protected Building buildingData = Player.Instance.City.GetFuncBuilding(BuildingType.JunYing);

    protected override void Awake()
    {
        base.Awake();
         // ButtonGroupHandler overwrites both flags as soon as a tab is selected.
         _allowPlayEnterAnimation = _allowPlayExitAnimation = true;
    }

    protected override void Start()
    {
        (btngroup.buttons[0].transform.Find("Text").GetComponent<Text>()).text = Language.Trans("##8030");
        (btngroup.buttons[1].transform.Find("Text").GetComponent<Text>()).text = Language.Trans("##8031");
        (btngroup.buttons[2].transform.Find("Text").GetComponent<Text>()).text = Language.Trans("##8032");
        (btngroup.buttons[3].transform.Find("Text").GetComponent<Text>()).text = Language.Trans("##1109");

        
            this.RegistCmd("Building_BuildComplete");
            this.RegistCmd("Building_BuildCompleteByCoin");
        
        titleText.text = Language.Trans("##1133",new object[]{buildingData.Name,buildingData.Level});
        base.Start();
    }

    protected override void ButtonGroupHandler(RadioButton btn)
    {
        base.ButtonGroupHandler(btn);
        // Only the Upgrade tab (index 3) gets a clear background and window animations; the other
        // three tabs get a white background and no animations.
        if (btngroup.SelectButton.Index == 3)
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

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // base has already stored args[0] as the opening tab; with exactly two arguments the tab
        // buttons are hidden, so for example (3, x) opens the upgrade page with no way to switch
        // tabs.
        if (args.Length == 2)
        {
            btngroup.gameObject.SetActive(false);
        }
    }
    protected override GameObject InitCreatePage(int index)
    {
        GameObject go = null;
        switch ((PageIndex)index)
        {
            case PageIndex.Troops:
                go = TroopsListPanel.ShowGameObject(transform);
                break;
            case PageIndex.Army:
                go = ArmyPanel.ShowGameObject(transform);
                break;
            case PageIndex.Defense:
                go = CityDefendSettingPanel.ShowGameObject(transform);
                break;
            // Any index outside 0–2 becomes the upgrade page, the only page that is given the
            // building data.
            default:
                go = BuildingUpgradePanel.ShowGameObject(transform);
                go.GetComponent<BuildingUpgradePanel>().SetBuildingData(buildingData);
                break;
        }
        return go;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Building_BuildComplete" || cmd == "Building_BuildCompleteByCoin")
        {
            // Completions for other buildings leave the title unchanged.
            if ((args[0] as BuildingBuildInfo).BuildingId == buildingData.Id)
            {
                titleText.text = Language.Trans("##1133", new object[] { buildingData.Name, buildingData.Level });
            }
        }
    }

    public override void RealyClose()
    {

        base.RealyClose();
        CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", this);
    }

    protected override void OnEnterCompleted()
    {
        base.OnEnterCompleted();
        SingletonBehaviour<AudioManager>.Instance.PlaySound("Audio/Buildings/BuildingBarracks_Enter.wav", 1f);
    }

}

/*
 * Runs the CangKu building window, with an info page and an upgrade page that InitCreatePage
 * builds on demand and hands buildingData. Tab changes pass through the base handler and then
 * reset the background and animation flags. Build-complete commands for this building refresh the
 * title with its name and level, and closing notifies the main scene.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class WarehouseWindow : BasePageWindow, ICmdReceiver
{
    public enum PageIndex
    {
        Info,
        Upgrade
    }

    /// <summary>
    /// Looked up once at construction, so the player's city must exist before the window does.
    /// HandlerCmd re-reads Name and Level from this same object.
    /// </summary>
    protected Building buildingData = Player.Instance.City.GetFuncBuilding(BuildingType.CangKu);

    protected override void Awake()
    {
        base.Awake();
        // Both animation flags start true, and the tab handler sets them again on every tab
        // change.
        this._allowPlayEnterAnimation = (this._allowPlayExitAnimation = true);
    }

    protected override void Start()
    {
        this.btngroup.buttons[0].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1108", new object[0]);
        this.btngroup.buttons[1].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1109", new object[0]);
        this.RegistCmd("Building_BuildComplete", false, CmdPriority.NORMAL);
        this.RegistCmd("Building_BuildCompleteByCoin", false, CmdPriority.NORMAL);
        this.titleText.text = Language.Trans("##1133", new object[]
        {
            this.buildingData.Name,
            this.buildingData.Level
        });
        // base.Start runs only after the tab labels and the title are set.
        base.Start();
    }

    protected override void ButtonGroupHandler(RadioButton btn)
    {
        base.ButtonGroupHandler(btn);
        // Either tab ends with a clear background and both animations allowed.
        if (this.btngroup.SelectButton.Index == 1)
        {
            this.background.color = Color.clear;
            this._allowPlayExitAnimation = (this._allowPlayEnterAnimation = true);
        }
        else
        {
            this.background.color = Color.clear;
            this._allowPlayExitAnimation = (this._allowPlayEnterAnimation = true);
        }
    }

    protected override GameObject InitCreatePage(int index)
    {
        GameObject result = null;
        // Index 0 builds StorageInfoPanel and index 1 builds BuildingUpgradePanel. Any other index
        // returns null.
        switch (index)
        {
        case 0:
            result = StorageInfoPanel.ShowGameObject(base.transform);
            result.GetComponent<StorageInfoPanel>().SetBuildingData(this.buildingData);
            break;
        case 1:
            result = BuildingUpgradePanel.ShowGameObject(base.transform);
            result.GetComponent<BuildingUpgradePanel>().SetBuildingData(this.buildingData);
            break;
        }
        return result;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Building_BuildComplete" || cmd == "Building_BuildCompleteByCoin")
        {
            BuildingBuildInfo buildingBuildInfo = args[0] as BuildingBuildInfo;
            // Only completions matching this building's Id update the title.
            if (buildingBuildInfo.BuildingId == this.buildingData.Id)
            {
                this.titleText.text = Language.Trans("##1133", new object[]
                {
                    this.buildingData.Name,
                    this.buildingData.Level
                });
            }
        }
    }

    public override void RealyClose()
    {
        base.RealyClose();
        CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", new object[]
        {
            this
        });
    }

    protected override void OnEnterCompleted()
    {
        base.OnEnterCompleted();
        SingletonBehaviour<AudioManager>.Instance.PlaySound("Audio/Buildings/BuildingWarehouse_Enter.wav", 1f);
    }
}

/*
 * Runs the LiaoWangTa building window, with a warning page and an upgrade page that InitCreatePage
 * builds on demand and hands buildingData. Tab presses go through ButtonGroupHandler, which
 * records the pressed button in chooseBtn, lets the base handler show the page, then sets the
 * background and animation flags. Build-complete commands for this building refresh the title, and
 * closing notifies the main scene.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class TowerWindow : BasePageWindow, ICmdReceiver
{
    public enum PageIndex
    {
        Warning,
        Upgrade
    }

    private RadioButton chooseBtn = null;

    /// <summary>
    /// Looked up once at construction, so Player.Instance must already hold the city. HandlerCmd
    /// re-reads Name and Level from this object.
    /// </summary>
    protected Building buildingData = Player.Instance.City.GetFuncBuilding(BuildingType.LiaoWangTa);

    protected override void Awake()
    {
        base.Awake();
        this._allowPlayEnterAnimation = (this._allowPlayExitAnimation = true);
    }
    protected override void Start()
    {
        this.btngroup.buttons[0].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##14022", new object[0]);
        this.btngroup.buttons[1].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1109", new object[0]);
        // Both completion commands are handled the same way in HandlerCmd.
        this.RegistCmd("Building_BuildComplete", false, CmdPriority.NORMAL);
        this.RegistCmd("Building_BuildCompleteByCoin", false, CmdPriority.NORMAL);
        this.titleText.text = Language.Trans("##1133", new object[]
        {
            this.buildingData.Name,
            this.buildingData.Level
        });
        base.Start();
    }

    // 创建界面
    protected override GameObject InitCreatePage(int index)
    {
        GameObject result = null;
        // The enum values Warning (0) and Upgrade (1) match the button indices.
        switch ((TowerWindow.PageIndex)index)
        {
            case TowerWindow.PageIndex.Warning:
                result = TowerWarningPanel.ShowGameObject(base.transform);
                result.GetComponent<TowerWarningPanel>().SetBuildingData(this.buildingData);
                break;
            case TowerWindow.PageIndex.Upgrade:
                result = BuildingUpgradePanel.ShowGameObject(base.transform);
                result.GetComponent<BuildingUpgradePanel>().SetBuildingData(this.buildingData);
                break;
        }
        return result;
    }

    protected override void ButtonGroupHandler(RadioButton btn)
    {
        bool flag = true;
        if (flag)
        {
            // Every press is accepted here, so chooseBtn holds the latest pressed button.
            this.chooseBtn = btn;
            base.ButtonGroupHandler(btn);
        }
        else
        {
            this.btngroup.SetSelectBtn(this.chooseBtn.Index);
        }
        // Both pages give a clear background and allow enter and exit animations. The white branch
        // covers any other index.
        if (this.btngroup.SelectButton.Index == 1 || this.btngroup.SelectButton.Index == 0)
        {
            this.background.color = Color.clear;
            this._allowPlayExitAnimation = (this._allowPlayEnterAnimation = true);
        }
        else
        {
            this.background.color = Color.white;
            this._allowPlayExitAnimation = (this._allowPlayEnterAnimation = false);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Building_BuildComplete" || cmd == "Building_BuildCompleteByCoin")
        {
            BuildingBuildInfo buildingBuildInfo = args[0] as BuildingBuildInfo;
            // Completions for other buildings leave the title unchanged.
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
        // Passes this window so the main scene knows which window closed.
        CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", new object[]
        {
            this
        });
    }

    protected override void OnEnterCompleted()
    {
        base.OnEnterCompleted();
        SingletonBehaviour<AudioManager>.Instance.PlaySound("Audio/Buildings/BuildingTower_Enter.wav", 1f);
    }
}

/*
 * Runs the CanMouBu building window, with daily, transport and upgrade pages that are each created
 * on demand and given buildingData. ButtonGroupHandler allows the transport page only for legion
 * members, remembers the last accepted tab in chooseBtn and returns to it on refusal. It then sets
 * the background and animation flags from whichever tab ends up selected. Build-complete commands
 * refresh the title, and closing notifies the main scene.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class StaffWindow : BasePageWindow, ICmdReceiver
{
    public enum PageIndex
    {
        Daily,
        Transport,
        Upgrade
    }

    /// <summary>
    /// Holds the last tab the player was allowed to open, and is null until the first accepted
    /// press.
    /// </summary>
    private RadioButton chooseBtn = null;

    /// <summary>
    /// Looked up once at construction. Name and Level are re-read from it when a build completes.
    /// </summary>
    protected Building buildingData = Player.Instance.City.GetFuncBuilding(BuildingType.CanMouBu);

    protected override void Awake()
    {
        base.Awake();
        this._allowPlayEnterAnimation = (this._allowPlayExitAnimation = true);
    }

    protected override void Start()
    {
        this.btngroup.buttons[0].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##14080", new object[0]);
        this.btngroup.buttons[1].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##14081", new object[0]);
        this.btngroup.buttons[2].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1109", new object[0]);
        this.RegistCmd("Building_BuildComplete", false, CmdPriority.NORMAL);
        this.RegistCmd("Building_BuildCompleteByCoin", false, CmdPriority.NORMAL);
        this.titleText.text = Language.Trans("##1133", new object[]
        {
            this.buildingData.Name,
            this.buildingData.Level
        });
        base.Start();
    }

    protected override GameObject InitCreatePage(int index)
    {
        GameObject result = null;
        // The enum order Daily, Transport, Upgrade matches button indices 0, 1 and 2.
        switch ((StaffWindow.PageIndex)index)
        {
        case StaffWindow.PageIndex.Daily:
            result = StaffDailyPanel.ShowGameObject(base.transform);
            result.GetComponent<StaffDailyPanel>().SetBuildingData(this.buildingData);
            break;
        case StaffWindow.PageIndex.Transport:
            result = StaffTransportPanel.ShowGameObject(base.transform);
            result.GetComponent<StaffTransportPanel>().SetBuildingData(this.buildingData);
            break;
        case StaffWindow.PageIndex.Upgrade:
            result = BuildingUpgradePanel.ShowGameObject(base.transform);
            result.GetComponent<BuildingUpgradePanel>().SetBuildingData(this.buildingData);
            break;
        }
        return result;
    }

    protected override void ButtonGroupHandler(RadioButton btn)
    {
        bool flag = true;
        // The transport tab needs a legion, meaning LegionMgr.Self must be non-null with an Id
        // above 0. A player with no legion who taps Transport while on Daily sees the tip and
        // stays on Daily.
        if (btn.Index == 1 && (Player.Instance.LegionMgr.Self == null || Player.Instance.LegionMgr.Self.Id <= 0))
        {
            TipsCoontrol.Show(Language.Trans("##14104", new object[0]), 24);
            flag = false;
        }
        if (flag)
        {
            // Recorded before the base handler runs, so a later refusal can return to this tab.
            this.chooseBtn = btn;
            base.ButtonGroupHandler(btn);
        }
        else
        {
            // Reselects the previous tab; before one was accepted, the daily tab is selected.
            this.btngroup.SetSelectBtn(this.chooseBtn != null ? this.chooseBtn.Index : (int)StaffWindow.PageIndex.Daily);
        }
        // Read after any reselection, so the flags follow the tab actually shown. Only the upgrade
        // tab gets a clear background and animations.
        if (this.btngroup.SelectButton.Index == 2)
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
            // Only completions for this window's building update the title.
            BuildingBuildInfo buildingBuildInfo = args[0] as BuildingBuildInfo;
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
        SingletonBehaviour<AudioManager>.Instance.PlaySound("Audio/Buildings/BuildingStaff_Enter.wav", 1f);
    }
}

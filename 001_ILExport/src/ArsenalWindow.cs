/*
 * Drives the tabbed window for the BingGongChang building, with three technology tabs and one
 * upgrade tab. Tab presses reach ButtonGroupHandler, which hides the shown page, fetches or builds
 * the next page object, caches it in panels, and sets the background and animation flags.
 * Build-complete commands refresh the title from buildingData, and closing the window notifies the
 * main scene.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class ArsenalWindow : BasePageWindow, ICmdReceiver
{
    public enum PageIndex
    {
        Tech_Development,
        Tech_Warfare,
        Tech_Officer,
        Upgrade
    }

    /// <summary>
    /// Looked up once when the component is constructed, so Player.Instance and its City must exist
    /// before this window is created. The title is later rebuilt by re-reading Name and Level from
    /// this same held object.
    /// </summary>
    protected Building buildingData = Player.Instance.City.GetFuncBuilding(BuildingType.BingGongChang);

    protected override void Awake()
    {
        base.Awake();
        // The chained assignment sets both animation flags to true, and ButtonGroupHandler changes
        // them again for each tab.
        this._allowPlayEnterAnimation = (this._allowPlayExitAnimation = true);
    }

    protected override void Start()
    {
        this.btngroup.buttons[0].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1240", new object[0]);
        this.btngroup.buttons[1].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1241", new object[0]);
        this.btngroup.buttons[2].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1242", new object[0]);
        this.btngroup.buttons[3].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1109", new object[0]);
        // Both build-complete commands are handled the same way in HandlerCmd.
        this.RegistCmd("Building_BuildComplete", false, CmdPriority.NORMAL);
        this.RegistCmd("Building_BuildCompleteByCoin", false, CmdPriority.NORMAL);
        this.titleText.text = Language.Trans("##1133", new object[]
        {
            this.buildingData.Name,
            this.buildingData.Level
        });
        base.Start();
    }

    /// <summary>
    /// Replaces the base handler without calling it, so the page caching in panels is done here.
    /// </summary>
    protected override void ButtonGroupHandler(RadioButton btn)
    {
        if (this.currentPanel)
        {
            this.currentPanel.SetActive(false);
        }
        UnityEngine.GameObject gameObject = null;
        // Index 3 is the upgrade tab. Its panel is built once, given buildingData, and cached
        // under key 3.
        if (btn.Index == 3)
        {
            if (!this.panels.ContainsKey(btn.Index))
            {
                gameObject = BuildingUpgradePanel.ShowGameObject(base.transform);
                gameObject.GetComponent<BuildingUpgradePanel>().SetBuildingData(this.buildingData);
                this.panels.Add(btn.Index, gameObject);
            }
            else
            {
                gameObject = this.panels[3];
            }
        }
        else
        {
            // Tabs 0 to 2 share one TechnologyPanel cached under key 0, and the button index cast
            // to byte picks the tree it shows. Moving from tab 1 to tab 2 reuses the same object
            // and only redraws the tree.
            if (!this.panels.ContainsKey(0))
            {
                gameObject = TechnologyPanel.ShowGameObject(base.transform);
                this.panels.Add(0, gameObject);
            }
            else
            {
                gameObject = this.panels[0];
            }
            gameObject.GetComponent<TechnologyPanel>().ShowTechnologyTree((byte)btn.Index);
        }
        this.currentPanel = gameObject;
        this.currentPanel.SetActive(true);
        // Only the upgrade tab clears the background and allows enter and exit animations. The
        // technology tabs get a white background and no animations.
        if (this.btngroup.SelectButton.Index == 3)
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

    /// <summary>
    /// Selects the tab for the technology's unit and then scrolls to the technology. The scroll
    /// reads TechnologyPanel from currentPanel, so the shared technology panel must be current by
    /// then.
    /// </summary>
    public void ForceTechnology(ushort sid)
    {
        this.btngroup.SetSelectBtn((int)Technology.GetUnit(sid));
        this.currentPanel.GetComponent<TechnologyPanel>().ScrollToTechnology(sid);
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
        SingletonBehaviour<AudioManager>.Instance.PlaySound("Audio/Buildings/BuildingArsenal_Enter.wav", 1f);
    }
}

/*
 * Window for a resource building, with an Info page and an Upgrade page, that opens on the Upgrade
 * page. The Building arrives as the second argument to SetInitParams or ReShow and is passed to
 * each page when it is created, and its name and level make the window title. Finished builds of
 * this building refresh the title. Closing the window dispatches MainScene_BackFromBuildingWindow,
 * and the end of the enter animation plays a sound chosen by the building's Sid.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class SourceBuildingWindow : BasePageWindow
{
    /// <summary>
    /// Tab indexes, also used to pick which page InitCreatePage builds.
    /// </summary>
    public enum PageIndex
    {
        Info = 0,
        Upgrade
    }

    protected Building buildingData = null;

    public Building BuildingData
    {
        get
        {
            return this.buildingData;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Turns on both the enter and the exit animation.
        this._allowPlayEnterAnimation = this._allowPlayExitAnimation = true;
    }

    protected override void Start()
    {
        btngroup.buttons[0].transform.Find("Text").GetComponent<Text>().text = Core.Language.Trans("##1110");
        btngroup.buttons[1].transform.Find("Text").GetComponent<Text>().text = Core.Language.Trans("##1109");

        this.RegistCmd("Building_BuildComplete");
        this.RegistCmd("Building_BuildCompleteByCoin");

        titleText.text = Core.Language.Trans("##1133", buildingData.Name, buildingData.Level);

        // Set before base.Start so the window opens on the Upgrade page.
        currentIndex = 1;
        base.Start();
    }

    public override void SetInitParams(params object[] args)
    {
        // Expects the page index first and the Building second; with any other count it only logs
        // the error, leaving buildingData null.
        if(args.Length != 2)
        {
            Debug.LogError("资源窗口打开需要两个参数，参数1：页标；参数2：资源建筑数据");
        }
        else
        {
            // The base class receives the full argument array, including the Building.
            base.SetInitParams(args);
            this.buildingData = (Building)args[1];
        }
    }

    public override void ReShow(params object[] args)
    {
        // A ReShow without exactly two arguments keeps the building shown before.
        if (args.Length == 2)
        {
            this.buildingData = (Building)args[1];
        }
        base.ReShow(args);
    }

    protected override void ButtonGroupHandler(RadioButton btn)
    {
        base.ButtonGroupHandler(btn);
        if (btngroup.SelectButton.Index == 1)
        {
            background.color = Color.clear;
        }
        else
        {
            background.color = Color.clear;
        }
    }

    protected override GameObject InitCreatePage(int index)
    {
        GameObject page = null;
        switch ((PageIndex)index)
        {
            case PageIndex.Info:
                page = SourceInfoPanel.ShowGameObject(this.transform);
                page.GetComponent<SourceInfoPanel>().SetBuildingData(this.buildingData);
                break;
            case PageIndex.Upgrade:
                page = BuildingUpgradePanel.ShowGameObject(this.transform);
                page.GetComponent<BuildingUpgradePanel>().SetBuildingData(this.buildingData);
                break;
            default:
                break;
        }
        return page;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if(cmd == "Building_BuildComplete" || cmd == "Building_BuildCompleteByCoin")
        {
			// Only builds whose BuildingId equals this window's building Id change the title.
			if ((args [0] as BuildingBuildInfo).BuildingId == this.buildingData.Id) 
			{
				titleText.text = Core.Language.Trans("##1133", buildingData.Name, buildingData.Level);
			}
        }
    }

    public override void RealyClose ()
    {
        base.RealyClose ();
        // Other code learns of the close through this command, with the window as its argument.
        CMDCenter.DispatchCmd ("MainScene_BackFromBuildingWindow", this);
    }

    protected override void OnEnterCompleted()
    {
        base.OnEnterCompleted();
        // Sid is read as a SourceBuildingType; the three listed types each have their own enter
        // sound, and any other Sid plays nothing.
        switch ((SourceBuildingType)buildingData.Sid)
        {
            case SourceBuildingType.FaMuChang:
                SingletonBehaviour<AudioManager>.Instance.PlaySound("Audio/Buildings/SourceBuildingWood_Enter.wav", 1.0f);
                break;
            case SourceBuildingType.TieKuangChang:
                SingletonBehaviour<AudioManager>.Instance.PlaySound("Audio/Buildings/SourceBuildingIron_Enter.wav", 1.0f);
                break;
            case SourceBuildingType.ZhuBiChang:
                SingletonBehaviour<AudioManager>.Instance.PlaySound("Audio/Buildings/SourceBuildingSilver_Enter.wav", 1.0f);
                break;
            default:
                break;
        }
    }
}

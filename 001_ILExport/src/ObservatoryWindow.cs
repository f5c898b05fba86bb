/*
 * A two-tab building window built on BasePageWindow. It labels its tabs, sets the title to the
 * building's name after base.Start has selected the opening tab, and on final close tells the main
 * scene that it has left a building window.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class ObservatoryWindow : BasePageWindow
{


    protected Building buildingData = Player.Instance.City.GetFuncBuilding(BuildingType.DuChang);

    protected override void Start()
    {

        (btngroup.buttons[0].transform.Find("Text").GetComponent<Text>()).text = Language.Trans("##1108");//间谍
        (btngroup.buttons[1].transform.Find("Text").GetComponent<Text>()).text = Language.Trans("##1109");//升级

        base.Start();
        titleText.text = buildingData.Name;

    }

    protected override GameObject InitCreatePage(int index)
    {
        GameObject go = null;
        switch (index)
        {
            case 0:
                break;
            case 1:
                break;
        }
        return go;
    }

    public override void RealyClose()
    {
        base.RealyClose();
        CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", this);
    }
}

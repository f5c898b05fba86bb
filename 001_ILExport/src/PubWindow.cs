/*
 * Sets up a two-tab window for the ZhanZhengDiaoXiang building. It labels both tabs, runs the base
 * start, then titles the window with the building's name alone, with no level and no refresh on
 * build completion.
 */
using Core;
using UnityEngine.UI;

public class PubWindow : BasePageWindow
{
    protected Building buildingData = Player.Instance.City.GetFuncBuilding(BuildingType.ZhanZhengDiaoXiang);

    protected override void Start()
    {
        this.btngroup.buttons[0].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1108", new object[0]);
        this.btngroup.buttons[1].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##1109", new object[0]);
        base.Start();
        this.titleText.text = this.buildingData.Name;
    }

    protected override UnityEngine.GameObject InitCreatePage(int index)
    {
        UnityEngine.GameObject result = null;
        switch (index)
        {
        case 0:
            break;
        case 1:
            break;
        }
        return result;
    }
}

/*
 * Three-tab player info window. Start labels the tab buttons and places the button group, then
 * after the base setup it sets the title and adds the shared info panel behind the other children.
 * Tab pages are built by index through InitCreatePage. SetInitParams chooses the starting tab from
 * its first argument, and it is also applied on ReShow.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class PlayerInfoWindow : BasePageWindow
{

    protected override  void Start()
    {
        (btngroup.buttons[0].transform.Find("Text")).GetComponent<Text>().text = Core.Language.Trans("##PlayerInfo_TongJi");
        (btngroup.buttons[1].transform.Find("Text")).GetComponent<Text>().text = Core.Language.Trans("##PlayerInfo_ShuXing");
        (btngroup.buttons[2].transform.Find("Text")).GetComponent<Text>().text = Core.Language.Trans("##PlayerInfo_JiDi");
        (btngroup.transform as RectTransform).anchoredPosition = new Vector2(0, -475);
        base.Start();
        titleText.text =Core.Language.Trans("##PlayerInfo_WindowTitle");
        GameObject temp = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/PlayerInfo/PlayerInfoPanel.prefab");
        temp.transform.SetParent(transform, false);
        // In Unity UI earlier siblings draw first, so moving the panel to the front of the
        // children renders it behind the tab pages.
        temp.transform.SetAsFirstSibling();
    }


    public override void SetInitParams(params object[] args)
    {
        // With no arguments the current tab is kept. Otherwise the first argument must be a boxed
        // int, or the cast throws.
        if (args.Length == 0) return;
        currentIndex = (int)args[0];
    }

    public override void ReShow(params object[] args)
    {
        base.ReShow(args);
        SetInitParams(args);
    }

    protected override GameObject InitCreatePage(int index)
    {
        GameObject temp = null;
        switch (index)
        {
        //信息统计
        case 0:
                // The statistics tab also requests fresh statistics each time its page is created.
                // Indexes outside 0 to 2 return null.
                new RqtPlayerStatistica().Exec();
                temp = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/PlayerInfo/BaseInfo/PlayerStatisticsPanel.prefab");
                temp.transform.SetParent(transform, false);
                break;
        //阅历
        case 1:
                temp = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/PlayerInfo/BaseInfo/PlayerAttributesPanel.prefab");
                temp.transform.SetParent(transform, false);
                break;
        //基本信息
        case 2:
                temp = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/PlayerInfo/BaseInfo/BaseInfoPanel.prefab");
                temp.transform.SetParent(transform, false);
                break;
        }
        return temp;
    }
}

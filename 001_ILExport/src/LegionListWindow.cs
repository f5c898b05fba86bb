/*
 * Tabbed window for the legion list. Start sets the two tab captions and the title around
 * base.Start, and registers for the Legion_Joined_Legion command, which closes this window and
 * opens the legion window. SetInitParams picks the starting tab from the first argument.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class LegionListWindow : BasePageWindow
{
    public enum PageIndex
    {
        LegionList = 0, //军团列表
        Invitation,     //邀请列表
    }

    protected override void Start()
    {
        ExtensionICmdReceiver.RegistCmd(this, "Legion_Joined_Legion", false);

        btngroup.buttons[0].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##LegionList_ListPanelTitle");
        btngroup.buttons[1].transform.Find("Text").GetComponent<Text>().text = Language.Trans("##14301");

        base.Start();

        titleText.text = Language.Trans("##LegionList_Title");
    }

    public override void SetInitParams(params object[] args)
    {
        if (args.Length == 0) return;
        // The first argument must be a boxed int, or the unboxing cast throws.
        currentIndex = (int)args[0];
    }

    public override void ReShow(params object[] args)
    {
        base.ReShow(args);
        SetInitParams(args);
    }

    protected override GameObject InitCreatePage(int index)
    {
        GameObject page = null;
        // Index 0 loads the list panel prefab as the first sibling, so it draws behind the
        // window's other children. Index 1 creates no page: it closes this window, opens the
        // create window and returns null.
        switch (index)
        {
            case 0:
                page = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Legion/LegionList/LegionListPanel.prefab", null);
                page.transform.SetParent(transform, false);
                page.transform.SetAsFirstSibling();
                break;
            case 1:
                OnClickCreateButton();
                break;
        }
        return page;
    }

    public void OnClickCreateButton()
    {
        Close();
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionCreateWindow);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Legion_Joined_Legion")
        {
            Close();
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionWindow);
        }
    }
}

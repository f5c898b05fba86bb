/*
 * Runs the market window, which has two pages, market (0) and bag (1), plus a row of resource
 * buttons. SetInitParams reads the content index and open source from its arguments,
 * InitCreatePage passes that content index to the created panel, and ReShow later switches page
 * and content in place. A resource button opens a pay window or a resource-prop window, and
 * Player_SourceChanged refreshes the resource texts. Closing notifies the main scene only when the
 * window was opened from the building.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarketWindow : BasePageWindow, ICmdReceiver
{
    public enum OpenSource
    {
        Building,
        Menu
    }

    /// <summary>
    /// Set in SetInitParams and read by RealyClose. It is Menu unless a third argument says
    /// otherwise.
    /// </summary>
    protected MarketWindow.OpenSource _openSource;

    /// <summary>
    /// MARKET and BAG match the page cases in InitCreatePage and ReShow.
    /// </summary>
    public const int MARKET = 0;

    public const int BAG = 1;

    protected Building buildingData;

    [SerializeField]
    protected List<Text> m_resourceText;

    [SerializeField]
    protected Buttongroup m_resourceBtnGroup;

    /// <summary>
    /// Selects which item a page opens on. It is passed to MarketPanel or PropPanel at creation and
    /// again on ReShow.
    /// </summary>
    protected int contentIndex;

    protected override void Start()
    {
        this.buildingData = Player.Instance.City.GetFuncBuilding(BuildingType.ShangDian);
        this.RegistCmd("Player_SourceChanged", false, CmdPriority.NORMAL);
        this.m_resourceBtnGroup.listener += new Action<RadioButton>(this.SourceClick);
        base.Start();
        this.UpdateResource();
    }

    /// <summary>
    /// Text slot i shows Player.Instance[i] formatted by Number2String. The loop starts at 1, so
    /// this method leaves slot 0 as it is.
    /// </summary>
    private void UpdateResource()
    {
        for (int i = 1; i < this.m_resourceText.Count; i++)
        {
            this.m_resourceText[i].text = Number2StringUtils.Number2String(Player.Instance[i], false);
        }
    }

    private void SourceClick(RadioButton btn)
    {
        if (btn == null)
        {
            return;
        }
        // Unselects at once, so no resource button stays selected after a press.
        this.m_resourceBtnGroup.UnSelectBtn();
        // Button 0 opens PayWindow on its Gold page. Any other button opens SourcePropWindow with
        // the button index, so button 2 passes 2.
        if (btn.Index == 0)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.PayWindow, new object[]
            {
                PayWindow.PageIndex.Gold
            });
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.SourcePropWindow, new object[]
            {
                btn.Index
            });
        }
    }

    protected override GameObject InitCreatePage(int index)
    {
        GameObject result = null;
        switch (index)
        {
        case 0:
            result = MarketPanel.ShowGameObject(base.transform, this.contentIndex);
            break;
        case 1:
            result = PropPanel.ShowGameObject(base.transform, this.contentIndex);
            break;
        }
        return result;
    }

    protected override void ButtonGroupHandler(RadioButton btn)
    {
        base.ButtonGroupHandler(btn);
        switch (btn.Index)
        {
        case 0:
            this.titleText.text = Language.Trans("##1197", new object[0]);
            break;
        case 1:
            this.titleText.text = Language.Trans("##1198", new object[0]);
            break;
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // args[1] is the content index and args[2] is the open source, while args[0] is only
        // handed to the base. For example, the arguments (1, 4) set contentIndex to 4 and leave
        // the source as Menu.
        if (args.Length > 1)
        {
            this.contentIndex = (int)args[1];
        }
        if (args.Length > 2)
        {
            this._openSource = (MarketWindow.OpenSource)args[2];
        }
        else
        {
            this._openSource = MarketWindow.OpenSource.Menu;
        }
    }

    public override void ReShow(params object[] args)
    {
        // args[0] is the page index, and a call with no arguments changes nothing.
        if (args.Length == 0)
        {
            return;
        }
        int num = (int)args[0];
        // The tab is reselected only when it differs from the current page.
        if (this.currentIndex != num)
        {
            this.btngroup.SetSelectBtn(num);
        }
        // When a content index is given, the current panel is moved to it. A page index other than
        // 0 or 1 skips this step.
        if (args.Length > 1)
        {
            this.contentIndex = (int)args[1];
            switch (num)
            {
            case 0:
                this.currentPanel.GetComponent<MarketPanel>().SetCurrentIndex(this.contentIndex);
                break;
            case 1:
                this.currentPanel.GetComponent<PropPanel>().SetCurrentIndex(this.contentIndex);
                break;
            }
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Player_SourceChanged")
        {
            this.UpdateResource();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Frees the file at Key.path when the window is destroyed.
        ResourceManager.Instance.UnloadFile(Key.path);
    }

    public override void RealyClose()
    {
        base.RealyClose();
        if (this._openSource == MarketWindow.OpenSource.Building)
        {
            CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", new object[]
            {
                this
            });
        }
    }

    protected override void OnEnterCompleted()
    {
        base.OnEnterCompleted();
        SingletonBehaviour<AudioManager>.Instance.PlaySound("Audio/Buildings/BuildingMarket_Enter.wav", 1f);
    }
}

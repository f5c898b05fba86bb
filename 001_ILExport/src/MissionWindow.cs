/*
 * Tabbed mission window. Awake labels four tab buttons, attaches a red point to each and
 * subscribes to mission and VIP commands. Tab 0 builds a MissionPanel, and every other tab builds
 * a TimeMissionPanel for its index. Tab 2 requires the player to be in a legion and tab 3 requires
 * active VIP; a refused switch shows a prompt and restores the previous selection. If VIP
 * activates while a tab 3 switch is waiting, the quick-use window is closed and tab 3 is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MissionWindow : BasePageWindow
{
    RadioButton chooseBtn = null;
    //红点
    RedPoint[] points = null;
    //等待vip开启后做按钮切换
    bool waitVip = false;

    #region Unity
    protected override void Awake()
    {
        base.Awake();
        titleText.text = Language.Trans("##8200");

        // Assumes the button group holds at least four buttons.
        btngroup.buttons[0].GetComponentInChildren<Text>().text = Language.Trans("##8201");
        btngroup.buttons[1].GetComponentInChildren<Text>().text = Language.Trans("##8202");
        btngroup.buttons[2].GetComponentInChildren<Text>().text = Language.Trans("##8203");
        btngroup.buttons[3].GetComponentInChildren<Text>().text = Language.Trans("##8204");

        points = new RedPoint[btngroup.buttons.Count];
        for (int i = 0; i < points.Length; i++)
        {
            // Each point is refreshed right after creation; indexes above 3 are ignored by
            // UpdateTimeTip.
            points[i] = RedPoint.Create(btngroup.buttons[i], IconAnchor.UpperRight, new Vector2(0, -10));
            //刷新一次限时任务红点
            UpdateTimeTip((byte)i);
        }

        this.RegistCmd("TimeMissionRefresh");
        this.RegistCmd("MissionRefresh");
        this.RegistCmd("MissionRecived");
        this.RegistCmd("VIP_ACTIVING");
        this.RegistCmd("VIP_DISABLE");
    }
    #endregion
    #region Method

    public void UpdateTimeTip(byte type = 0)
    {
        // Only the four tabs labeled in Awake get their red points updated.
        if (type > 3) return;
        points[type].Tip = Player.Instance.MissionMgr.GetRecived(type);
    }

    #endregion
    #region Override
    protected override void ButtonGroupHandler(RadioButton btn)
    {
        bool doNext = true;
        PromtInfo data;
        if (btn.Index == 2)
        {
            // A missing legion or an Id of zero or less both count as not being in a legion.
            if (Player.Instance.LegionMgr.Self == null || Player.Instance.LegionMgr.Self.Id <= 0)
            {
                data = new PromtInfo();
                data.text = Language.Trans("##8220");
                data.callback = (result) =>
                {
                    if (result == PromptResult.OK) UIManager.Instance.ShowWindow(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
                };
                PromptPop.Show(data);
                doNext = false;
            }
        }
        else if(btn.Index == 3)
        {
            // VIP counts as expired only when its end date is earlier than the server's UTC time,
            // so an end date equal to now still passes.
            if(Player.Instance.VIPMgr.EndDate < ServerDateSync.Instance.ServerUTC)
            {
                // Remembers the refused switch so that VIP_ACTIVING can complete it.
                waitVip = true;
                data = new PromtInfo();
                data.text = Language.Trans("##8221");
                data.callback = (result) =>
                {
                    if (result == PromptResult.OK) UIManager.Instance.ShowWindow(WINDOW_DEF.PropQuickUseWindow, (byte)0, CommonCfgType.PROP_VIPTIME_PRESET);
                };
                PromptPop.Show(data);
                doNext = false;
            }
        }

        if(doNext)
        {
            chooseBtn = btn;
            base.ButtonGroupHandler(btn);
        }
        else
        {
            // A refused tab switches the selection back to the last accepted tab; before one was
            // accepted, the first tab is selected.
            btngroup.SetSelectBtn(chooseBtn != null ? chooseBtn.Index : 0);
        }
    }
    /// <summary>
    /// The tab index doubles as the limited-time mission type; for example, tab 2 creates the panel
    /// for type 2.
    /// </summary>
    protected override GameObject InitCreatePage(int index)
    {
        if (index == 0)
        {
            return MissionPanel.Create(this.transform);
        }
        else return TimeMissionPanel.Create(this.transform, (byte)index);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        // The base handler runs first, and the red points are updated after it.
        base.HandlerCmd(cmd, args);
        //限时任务发生更变
        if (cmd == "TimeMissionRefresh")
        {
            // The command's first argument is the type whose red point changed.
            UpdateTimeTip((byte)args[0]);
        }
        else if(cmd == "MissionRecived" || cmd == "MissionRefresh")
        {
            // Main mission changes affect only the first tab's red point.
            UpdateTimeTip(0);
        }else if(cmd == "VIP_ACTIVING")
        {
            if(waitVip)
            {
                UIManager.Instance.CloseWindow(WINDOW_DEF.PropQuickUseWindow);
                btngroup.SetSelectBtn(3);
            }
        }
    }
    #endregion
}

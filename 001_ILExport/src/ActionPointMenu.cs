/*
 * Shows the player's action points as text and a progress bar, and counts down to the next point
 * regained. UpdataAction reads the points and works out the countdown from server state. Each
 * ServerTime command then lowers the countdown by one; at zero it adds a point and restarts the
 * cycle. Clicking the menu requests market data and opens the market window.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
public class ActionPointMenu : BaseMenu
{
    [HeaderAttribute("行动点文本")]
    [SerializeField]
    private UIText uiAction = null;
    [HeaderAttribute("行动点进度")]
    [SerializeField]
    private ProgressBar uiActionProgress = null;

    private int actionPointTime = 0;
    /// <summary>
    /// Length of one recovery cycle, in the same units as ServerUTC because the countdown is
    /// measured against it; each new cycle starts from this value.
    /// </summary>
    public const short RecoveryTime = 360;

    /// <summary>
    /// Cached point count that only UpdataAction refreshes; the ServerTime tick reads this copy.
    /// </summary>
    private int action = 0;
    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd(CMDDef.Add_ActionPoint);
        this.RegistCmd(CMDDef.ServerTime);
    }
    void Start()
    {

        UpdataAction();

        (this.transform as RectTransform).anchoredPosition = new Vector2(3, -120);
    }

    public override void ChooseMenu(int page, params object[] args)
    {
        new RqtMarket().Exec();
        UIManager.Instance.ShowWindow(WINDOW_DEF.MarketWindow);
    }

    private void UpdataAction()
    {
        action = Player.Instance.ActionPoints;
        var max = CommonConfig.GetConfig(CommonCfgType.MAX_ACTION_POINTS).Datas[0];
        // Fill ratio, e.g. 50 points with a max of 100 gives 0.5.
        uiActionProgress.Percent = (float)action / (float)max;

        // The text is capped at 999 while the bar still uses the real count.
        if (Player.Instance.ActionPoints >= 999)
            uiAction.text = Language.Trans("##8224", 999, max);
        else
            uiAction.text = Language.Trans("##8224", action, max);

        // The countdown is taken from the server state unless it has just been reset to a full
        // cycle. Example: state 1000, UTC 1200 gives 1000+360-1200 = 160. Once a full cycle has
        // passed, it runs to the next multiple of RecoveryTime: UTC 1500 gives 360 - 140 = 220.
        if (actionPointTime != RecoveryTime)
        {
            actionPointTime = Player.Instance.MainState.GetState(MainStateEnum.ACTION_POINTS_RECOVER) + RecoveryTime - ServerDateSync.Instance.ServerUTC;
            if (actionPointTime <= 0)
                actionPointTime = RecoveryTime + actionPointTime % RecoveryTime;
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == CMDDef.Add_ActionPoint)
        {
            UpdataAction();
        }
        else if (cmd == CMDDef.ServerTime)
        {
            // The countdown only runs while the cached count is below 100.
            if (action < 100)
            {
                actionPointTime--;
                if (actionPointTime == 0)
                {
                    Player.Instance.SetActionPoint(1);
                    actionPointTime = RecoveryTime;
                }
            }

        }

    }
}

/*
 * Drives a building-upgrade panel. Start registers for server-time, build-state, resource and
 * login commands, wires the buttons, then fills the view through UpdateInfo. UpdateInfo rebuilds
 * the requirement and property-bonus lists and picks one of two modes by whether the build-info
 * manager holds an active record for this building: in progress it shows a countdown, otherwise
 * the time cost, coin cost and queue state. Button handlers send build, upgrade, acceleration,
 * help or cancel requests, and command notifications or the help-request response trigger a
 * refresh. SetBuildingData must run before Start, since Start and UpdateInfo dereference
 * buildingData directly.
 */
using Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 建筑升级面板
/// </summary>
public class BuildingUpgradePanel : NetWorkCmdComponent
{
    [SerializeField]
    [Header("修建进度条")]
    protected ProgressBar cdprogress = null;
    [SerializeField]
    [Header("进度条文本")]
    protected Text cdTxt = null;

    [SerializeField]
    [Header("帮助按钮")]
    protected Button helpBtn = null;

    [SerializeField]
    [Header("升级需求列表层")]
    protected RectTransform needLayout = null;
    /// <summary>
    /// One slot per queue entry; UpdateInfo clears every slot's Queue and refills them from the
    /// manager's Infos only when the queue is full, slot i showing Infos[i].
    /// </summary>
    [SerializeField]
    protected ConditionOnLevelingItem[] levelingItems = null;
    [SerializeField]
    [Header("升级属性奖励层")]
    protected RectTransform propretyAwardLayout = null;
    [SerializeField]
    [Header("需要动态排版UI")]
    protected List<RelativeTrans> dynamicUI = null;

    [SerializeField]
    protected UIButton coinUpgradeButton = null;
    [SerializeField]
    protected UIText coinText = null;
    [SerializeField]
    protected UIButton upgradeButton = null;
    [SerializeField]
    protected UIText timeCostText = null;
    [SerializeField]
    protected Button cancelBtn = null;
    [SerializeField]
    protected Text maxLevelTip = null;
    [SerializeField]
    protected Clickable uiHollowedArea;

    /// <summary>
    /// Set by SetBuildingData and replaced on PlayerLogin with the city's current instance for the
    /// same Id.
    /// </summary>
    Building buildingData;

    /// <summary>
    /// The active build record for buildingData, or null when nothing is in progress; UpdateInfo
    /// recomputes it and both click handlers branch on it.
    /// </summary>
    BuildingBuildInfo buildInfo = null;

    /// <summary>
    /// Commands are registered and listeners attached before the first UpdateInfo, so later
    /// notifications reach an already filled panel.
    /// </summary>
    private void Start()
    {
        this.RegistCmd(CMDDef.ServerTime);
        this.RegistCmd(CMDDef.Building_BuildStart);
        this.RegistCmd(CMDDef.Building_BuildComplete);
        this.RegistCmd(CMDDef.Building_BuildCompleteByCoin);
        this.RegistCmd(CMDDef.Player_SourceChanged);
        this.RegistCmd(CMDDef.PlayerLogin);

        coinUpgradeButton.onClick.AddListener(OnClickCoinUpgrade);
        upgradeButton.onClick.AddListener(OnClickUpgrade);
        cancelBtn.onClick.AddListener(OnClickCancel);
        helpBtn.onClick.AddListener(Onclick_Help);
        uiHollowedArea.OnClick.AddListener(Onclick_HollowedArea);

        UpdateInfo();
    }

    /// <summary>
    /// Passing true grays the button and disables the component so it stops responding; false
    /// restores both.
    /// </summary>
    private void UnabledButton(UIButton btn,bool b)
    {
        btn.SetGray(b);
        btn.enabled = !b;
    }

    /// <summary>
    /// Rebuilds the whole panel from buildingData and the build-info manager; called from Start,
    /// HandlerCmd and HandlerNetWorkCmd.
    /// </summary>
    private void UpdateInfo()
    {
        // State is reset first so a max-level building or a queue that isn't full leaves no stale
        // build record or queue slot behind.
        buildInfo = null;

        for (int i = 0; i < levelingItems.Length; i++)
        {
            levelingItems[i].Queue = null;
        }

        // At max level only the tip is shown and the requirement area, the parent of needLayout,
        // is hidden; UpdateDynamicUI is not reached in this branch.
        if (buildingData.IsMax())
        {
            maxLevelTip.gameObject.SetActive(true);
            needLayout.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // Existing children are cleared before one ConditionItem per parsed condition cell is
            // added, so repeated refreshes don't pile up entries.
            UIUtils.ClearAll(needLayout, 2);
            List<ConditionCell> require = buildingData.GetCondittion().ParseCondition();
            for (int i = 0; i < require.Count; i++)
            {
                ConditionItem it = ConditionItem.CreateInstant(1);
                it.SetData(require[i]);
                it.transform.SetParent(needLayout, false);
            }
            UIUtils.ClearAll(propretyAwardLayout, 0);
            List<Pair<string, string>> increase = buildingData.GetIncreaseDesc();
            for (int i = 0; i < increase.Count; i++)
            {
                StatusPropertyItem it = StatusPropertyItem.CreateInstant(1);
                it.SetData(increase[i]);
                it.transform.SetParent(propretyAwardLayout, false);
            }

            // A non-null record means this building is already under construction.
            buildInfo = Player.Instance.City.buildInfoMgr.GetByBuildingId(buildingData.Id);

            // In progress: show the progress bar, hide the static time cost and keep both buttons
            // enabled, since both then act on the running build.
            if (buildInfo != null)
            {
                cdprogress.transform.parent.gameObject.SetActive(true);
                timeCostText.gameObject.SetActive(false);
                coinUpgradeButton.GetComponent<UIImage>().sprite = ResourceManager.Instance.GetAsset<Sprite>("Gold_btn");
                coinUpgradeButton.uiText.color = ColorCC.BUTTON_YELLOW;

                UnabledButton(coinUpgradeButton,false);
                UnabledButton(upgradeButton,false);

                // Sets the upgrade button label, progress and coin button style for the running
                // build.
                UpdateRemainingTime();
            }
            else
            {
                // Idle: the progress bar is hidden and the full level-up time and coin cost are
                // shown instead.
                cdprogress.transform.parent.gameObject.SetActive(false);
                timeCostText.gameObject.SetActive(true);
                upgradeButton.Text = Language.Trans("##1109");
                timeCostText.text = Number2StringUtils.Number2TimeString(buildingData.GetLevelUpTime());
                int coincost = buildingData.GetCoinCost();
                // A coin cost below 1 switches the coin button to the green style and hides the
                // cost text; otherwise the cost is shown with group separators, e.g. 12500 becomes
                // "12,500" under an en-US culture.
                if (coincost < 1)
                {
                    coinUpgradeButton.Text = Language.Trans("##1520");
                    coinUpgradeButton.GetComponent<UIImage>().sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_btn_002");
                    coinUpgradeButton.uiText.color = ColorCC.BUTTON_GREEN;
                    coinText.gameObject.SetActive(false);
                }
                else
                {
                    coinUpgradeButton.Text = Language.Trans("##1522");
                    coinUpgradeButton.GetComponent<UIImage>().sprite = ResourceManager.Instance.GetAsset<Sprite>("Gold_btn");
                    coinUpgradeButton.uiText.color = ColorCC.BUTTON_YELLOW;
                    coinText.gameObject.SetActive(true);
                    coinText.text = coincost.ToString("N0");
                }

                // If the condition is not open, both buttons are disabled; if it is open but
                // GetFreeQueue returns -1, only the normal upgrade button is disabled and the coin
                // button stays usable.
                bool flag = buildingData.GetCondittion().IsOpen();
                if (!flag || Player.Instance.City.buildInfoMgr.GetFreeQueue() == -1)
                {
                    UnabledButton(coinUpgradeButton,!flag);
                    UnabledButton(upgradeButton,true);
                }
                else
                {
                    UnabledButton(coinUpgradeButton,false);
                    UnabledButton(upgradeButton,false);
                }

                // When the queue is full, each leveling slot shows the Infos entry at the same
                // index; slots beyond Infos.Count stay empty.
                if (Player.Instance.City.buildInfoMgr.IsFull())
                {
                    List<BuildingBuildInfo> infos = Player.Instance.City.buildInfoMgr.Infos;
                    for (int i = 0; i < levelingItems.Length; i++)
                    {
                        if (i < infos.Count)
                        {
                            levelingItems[i].Queue = infos[i];
                        }
                        else
                        {
                            levelingItems[i].Queue = null;
                        }
                    }
                }
            }

            UpdateDynamicUI();
        }
    }

    /// <summary>
    /// Called from UpdateInfo and on every ServerTime command; does nothing when no build is
    /// active. The label follows a three-way choice: remaining time below the free build time, a
    /// legion member who has not yet asked for help, or any other case.
    /// </summary>
    private void UpdateRemainingTime()
    {
        if (buildInfo != null)
        {
            int time = buildInfo.GetRemainingtime();
            if (time < Player.Instance.GetFreeBuildTime())
            {
                upgradeButton.Text = Language.Trans("##1182");
            }
            else
            {
                if (Player.Instance.LegionMgr.Self != null && buildInfo.IsAlreadyRequestTimeHeop == false)
                {
                    upgradeButton.Text = Language.Trans("##1184");
                }
                else
                {
                    upgradeButton.Text = Language.Trans("##1134");
                }
            }

            // Progress is the elapsed fraction: 300 s left of 1200 s total gives 1 - 0.25 = 0.75.
            // The float cast keeps the division from being integer, which would yield 0 for any
            // remaining time below the total.
            cdprogress.Percent = 1 - time / (float)buildInfo.TotalTime;
            cdTxt.text = Number2StringUtils.Number2TimeString(time);

            // A cost of exactly 0 selects the green style; any other value shows the formatted
            // cost.
            int coincost = buildingData.GetCoinCost();
            if (coincost == 0)
            {
                coinUpgradeButton.Text = Language.Trans("##1520");
                coinUpgradeButton.GetComponent<UIImage>().sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_btn_002");
                coinUpgradeButton.uiText.color = ColorCC.BUTTON_GREEN;
                coinText.gameObject.SetActive(false);
            }
            else
            {
                coinUpgradeButton.Text = Language.Trans("##1522");
                coinUpgradeButton.GetComponent<UIImage>().sprite = ResourceManager.Instance.GetAsset<Sprite>("Gold_btn");
                coinUpgradeButton.uiText.color = ColorCC.BUTTON_YELLOW;
                coinText.gameObject.SetActive(true);
                coinText.text = coincost.ToString("N0");
            }
        }
    }

    private void UpdateDynamicUI()
    {

        for (int i = 0; i < dynamicUI.Count; i++)
        {
            dynamicUI[i].UpdateRelative();
        }
    }

    /// <summary>
    /// Creates a fresh config entity from the building's Sid and opens the help window only when
    /// that entity returns base properties.
    /// </summary>
    private void Onclick_Help()
    {
        Building building = BaseConfig<Building, BuildingFactory>.CreateEntity(buildingData.Sid);
        StatusProperty[] properties = building.GetBaseProperties();
        if (properties != null)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.HelpWindow, buildingData.Sid);
        }
    }

    /// <summary>
    /// Closes whatever window is on top, using its key's Sid as the window id; nothing happens when
    /// there is no top window or it has no key.
    /// </summary>
    protected void Onclick_HollowedArea()
    {
        UIWindow topWindow = UIManager.Instance.GetTopWindow();
        if(topWindow != null && topWindow.Key != null) UIManager.Instance.CloseWindow((WINDOW_DEF)topWindow.Key.Sid);
    }
    /// <summary>
    /// Scans the manager's Infos for a record whose BuildingId equals buildingData.Sid.
    /// </summary>
    private bool IsWhetherUpgrade(ushort sid)
    {
        foreach (var data in Player.Instance.City.buildInfoMgr.Infos)
        {
            if (data.BuildingId == buildingData.Sid)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// When the level is 5, the Sid is 1, no matching record is found and CheckProtectBuff returns
    /// true, the action is wrapped in a monopoly confirmation prompt and runs only on OK; otherwise
    /// the same action runs at once.
    /// </summary>
    protected void OnClickUpgrade()
    {
        if (buildingData.Level == 5 && buildingData.Sid == 1 && !IsWhetherUpgrade(buildingData.Sid) && Player.Instance.BaseGainMgr.CheckProtectBuff())
        {
            PromtInfo info = new PromtInfo();
            info.text = Language.Trans("##10723");
            info.monopoly = true;
            info.callback = (PromptResult reslut) =>
            {
                if (reslut == PromptResult.OK)
                {
                    if (buildInfo != null)
                    {
                        // At or below the free build time the build is finished through the
                        // coin-accelerate request; above it, a legion member who has not yet
                        // requested help sends a help request, and anyone else gets the
                        // acceleration item window.
                        if (buildInfo.GetRemainingtime() <= Player.Instance.GetFreeBuildTime())
                        {
                            new RqtAccelerateBuildByCoin(buildInfo).Exec();
                        }
                        else
                        {
                            if (Player.Instance.LegionMgr.Self != null && buildInfo.IsAlreadyRequestTimeHeop == false)
                            {
                                new RqtRequestTimeHelp_Building(buildInfo.Id).Exec();
                            }
                            else
                            {
                                UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow, buildInfo);
                            }
                        }
                    }
                    else
                    {
                        // Stops when the manager reports that this building cannot be queued.
                        if (!Player.Instance.City.buildInfoMgr.CheckQueuedEnabled(buildingData))
                        {
                            return;
                        }
                        Condition condition = buildingData.GetCondittion();
                        if (condition.IsSatisfy())
                        {
                            // Level 0 sends a build request, any other level an upgrade request;
                            // both take their queue index from GetFreeQueue.
                            if (buildingData.Level == 0)
                            {
                                //建造建筑
                                new RqtBuildBuilding(buildingData, 0, false, Player.Instance.City.buildInfoMgr.GetFreeQueue()).Exec();
                            }
                            else
                            {
                                //升级建筑
                                new RqtUpgradeBuilding(buildingData, false, Player.Instance.City.buildInfoMgr.GetFreeQueue()).Exec();
                            }
                        }
                        else
                        {
                            // Unmet conditions only show a tip, with 24 passed through to
                            // TipsCoontrol.
                            TipsCoontrol.Show(Language.Trans("##1135"), 24);
                        }
                    }
                }
            };
            PromptPop.Show(info);
        }
        else
        {
            // Same flow as the prompt callback above, run without confirmation.
            if (buildInfo != null)
            {
                if (buildInfo.GetRemainingtime() <= Player.Instance.GetFreeBuildTime())
                {
                    new RqtAccelerateBuildByCoin(buildInfo).Exec();
                }
                else
                {
                    if (Player.Instance.LegionMgr.Self != null && buildInfo.IsAlreadyRequestTimeHeop == false)
                    {
                        new RqtRequestTimeHelp_Building(buildInfo.Id).Exec();
                    }
                    else
                    {
                        UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow, buildInfo);
                    }
                }
            }
            else
            {
                if (!Player.Instance.City.buildInfoMgr.CheckQueuedEnabled(buildingData))
                {
                    return;
                }
                Condition condition = buildingData.GetCondittion();
                if (condition.IsSatisfy())
                {
                    if (buildingData.Level == 0)
                    {
                        //建造建筑
                        new RqtBuildBuilding(buildingData, 0, false, Player.Instance.City.buildInfoMgr.GetFreeQueue()).Exec();
                    }
                    else
                    {
                        //升级建筑
                        new RqtUpgradeBuilding(buildingData, false, Player.Instance.City.buildInfoMgr.GetFreeQueue()).Exec();
                    }
                }
                else
                {
                    TipsCoontrol.Show(Language.Trans("##1135"), 24);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same confirmation gate as OnClickUpgrade. The coin cost is read when the action
    /// runs and PrompTools.CheckCoin decides whether to go on; an active build is then accelerated
    /// with coins, otherwise the upgrade is bought outright with RqtUpgradeBuildingImmediate.
    /// </summary>
    protected void OnClickCoinUpgrade()
    {
        if (buildingData.Level == 5 && buildingData.Sid == 1 && !IsWhetherUpgrade(buildingData.Sid) && Player.Instance.BaseGainMgr.CheckProtectBuff())
        {
            PromtInfo info = new PromtInfo();
            info.text = Language.Trans("##10723");
            info.monopoly = true;
            info.callback = (PromptResult reslut) =>
            {
                if (reslut == PromptResult.OK)
                {
                    int coin = buildingData.GetCoinCost();
                    if (PrompTools.CheckCoin(coin))
                    {
                        if (buildInfo != null)
                        {
                            new RqtAccelerateBuildByCoin(buildInfo).Exec();
                        }
                        else
                        {
                            new RqtUpgradeBuildingImmediate(buildingData).Exec();
                        }
                    }
                }
            };
            PromptPop.Show(info);
        }
        else
        {
            int coin = buildingData.GetCoinCost();
            if (PrompTools.CheckCoin(coin))
            {
                if (buildInfo != null)
                {
                    new RqtAccelerateBuildByCoin(buildInfo).Exec();
                }
                else
                {
                    new RqtUpgradeBuildingImmediate(buildingData).Exec();
                }
            }
        }
    }

    /// <summary>
    /// Sends RqtCancelBuild only after OK; unlike the upgrade prompts this one is not set to
    /// monopoly.
    /// </summary>
    protected void OnClickCancel()
    {
        PromtInfo info = new PromtInfo();
        info.text = Language.Trans("##1143");
        info.callback = (PromptResult reslut) =>
        {
            if (reslut == PromptResult.OK)
            {
                new RqtCancelBuild(buildingData).Exec();
            }
        };
        PromptPop.Show(info);
    }

    /// <summary>
    /// Base handling runs first. ServerTime only refreshes the countdown; build start, completion
    /// and resource changes rebuild the whole panel without checking which building they concern.
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == CMDDef.ServerTime)
        {
            UpdateRemainingTime();
        }
        else if (cmd == CMDDef.Building_BuildComplete || cmd == CMDDef.Building_BuildCompleteByCoin
            || cmd == CMDDef.Building_BuildStart || cmd == CMDDef.Player_SourceChanged)
        {
            UpdateInfo();
        }
        else if (cmd == CMDDef.PlayerLogin)
        {
            // Swaps buildingData for the instance the city now returns for the same Id before
            // rebuilding.
            buildingData = Player.Instance.City.GetBuilding(buildingData.Id);
            UpdateInfo();
        }
    }

    /// <summary>
    /// Only the building help-request response is handled, and only a null response triggers a
    /// rebuild.
    /// </summary>
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if (requester is RqtRequestTimeHelp_Building)
        {
            if (response == null)
            {
                UpdateInfo();
            }
        }
    }

    /// <summary>
    /// Must be called before Start, which reads buildingData at once.
    /// </summary>
    public void SetBuildingData(Building data)
    {
        buildingData = data;
    }

    /// <summary>
    /// Instantiates the prefab under parent with worldPositionStays false and moves it to first
    /// sibling, so it is drawn behind its siblings; the caller still has to call SetBuildingData on
    /// it.
    /// </summary>
    public static GameObject ShowGameObject(Transform parent)
    {
        GameObject buildInfoPanel = GameObject.Instantiate<GameObject>(ResourceManager.Instance.GetAsset<GameObject>("BuildingUpgradePanel"), parent,false);
        buildInfoPanel.transform.SetAsFirstSibling();
        return buildInfoPanel;
    }
}

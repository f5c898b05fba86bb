/*
 * Shows one requirement row built from a ConditionCell: an optional icon, a text comparing current
 * and required amounts, a met/unmet marker, and an action button for unmet requirements. SetData
 * stores the cell, and Start then registers for a set of game commands and draws the row once.
 * Every registered command calls UpdateDisplay again, so the row follows changes in resources,
 * buildings, technologies, legion data and props. When the button is clicked, ButtonHandler
 * chooses what to do from the condition type: it opens or reshows windows, dispatches commands, or
 * hands the cell to Callback for the legion types. SetData must run before Start, because both
 * UpdateDisplay and ButtonHandler read the cell without a null check.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConditionItem : CmdComponent
{
    public Image background = null;

    [SerializeField]
    protected Image icon = null;

    [SerializeField]
    protected Image rwicon = null;

    [SerializeField]
    protected Text info = null;

    /// <summary>
    /// Shown only while the condition is unmet. Its child object named "Text" carries a
    /// LanguageTransUtils label, which UpdateDisplay changes for some types.
    /// </summary>
    [SerializeField]
    protected UIButton button = null;

    /// <summary>
    /// Assigned only by SetData. UpdateDisplay and ButtonHandler both dereference it directly.
    /// </summary>
    private ConditionCell conditionCell;

    protected Action<ConditionCell> _callback;
    /// <summary>
    /// Called only from ButtonHandler, and only for LegionLevel, LegionTech and LegionTechPoint. If
    /// it is left null, clicking for those types does nothing.
    /// </summary>
    public Action<ConditionCell> Callback
    {
        get { return this._callback; }
        set { this._callback = value; }
    }

    /// <summary>
    /// HandlerCmd ignores which command arrived. Any of these registrations therefore just triggers
    /// a full redraw, and adding a new trigger only needs another RegistCmd line here.
    /// </summary>
    private void Start()
    {
        this.RegistCmd("Player_SourceChanged", false, CmdPriority.Normal);
        this.RegistCmd("Building_BuildComplete", false, CmdPriority.Normal);
        this.RegistCmd("Building_BuildCompleteByCoin", false, CmdPriority.Normal);
        this.RegistCmd("Recruit_UnlockSoldier", false, CmdPriority.Normal);
        this.RegistCmd("Tecnology_Complete", false, CmdPriority.Normal);
        this.RegistCmd("Legion_Level_Changed", false, CmdPriority.Normal);
        this.RegistCmd("LegionTech_TechPoint_Changed", false, CmdPriority.Normal);
        this.RegistCmd("LegionTech_TechLevel_Changed", false, CmdPriority.Normal);
        this.RegistCmd("Prop_Update", false, CmdPriority.Normal);
        this.RegistCmd("Prop_UpdateBatch", false, CmdPriority.Normal);

        this.button.onClick.AddListener(this.ButtonHandler);
        // The first draw happens here, after the click listener is attached. Any SetData call that
        // comes later needs an explicit UpdateDisplay.
        this.UpdateDisplay();
    }

    /// <summary>
    /// Stores the cell and does nothing else. On an item that has already started, the row keeps
    /// its old content until UpdateDisplay runs or a registered command arrives.
    /// </summary>
    public void SetData(ConditionCell data)
    {
        this.conditionCell = data;
    }

    public void UpdateDisplay()
    {
        // Check() is called once. The result picks between the met/unmet text keys in each case
        // and drives the marker and button state at the end.
        bool flag = this.conditionCell.Check();
        switch (this.conditionCell.Type)
        {
            // The four resource cases differ only in sprite name and player field. "N0" formats
            // with group separators and no decimals, so 1234567 shows as "1,234,567" under an
            // English culture.
            case ConditionType.Wood:
                this.icon.gameObject.SetActive(true);
                this.icon.sprite = ResourceManager.Instance.GetAsset<Sprite>("RestIconWood");
                this.icon.SetNativeSize();

                if (flag)
                {
                    this.info.text = Language.Trans("##1129", new object[]{
                        Player.Instance.Wood.ToString("N0"),
                        this.conditionCell.Value.ToString("N0"),
                    });
                }
                else
                {
                    this.info.text = Language.Trans("##1130", new object[]{
                        Player.Instance.Wood.ToString("N0"),
                        this.conditionCell.Value.ToString("N0"),
                    });

                    // The label key is written only on the unmet branch. The button is hidden
                    // whenever the condition is met, so the label is only seen in the unmet state.
                    this.button.transform.Find("Text").GetComponent<LanguageTransUtils>().Text = "##10724";
                }
                break;

            case ConditionType.Iron:
                this.icon.gameObject.SetActive(true);
                this.icon.sprite = ResourceManager.Instance.GetAsset<Sprite>("RestIconIron");
                this.icon.SetNativeSize();

                if (flag)
                {
                    this.info.text = Language.Trans("##1129", new object[]{
                        Player.Instance.Iron.ToString("N0"),
                        this.conditionCell.Value.ToString("N0"),
                    });
                }
                else
                {
                    this.info.text = Language.Trans("##1130", new object[]{
                        Player.Instance.Iron.ToString("N0"),
                        this.conditionCell.Value.ToString("N0"),
                    });

                    this.button.transform.Find("Text").GetComponent<LanguageTransUtils>().Text = "##10724";
                }
                break;

            case ConditionType.Silver:
                this.icon.gameObject.SetActive(true);
                this.icon.sprite = ResourceManager.Instance.GetAsset<Sprite>("RestIconSliver");
                this.icon.SetNativeSize();

                if (flag)
                {
                    this.info.text = Language.Trans("##1129", new object[]{
                        Player.Instance.Silver.ToString("N0"),
                        this.conditionCell.Value.ToString("N0"),
                    });
                }
                else
                {
                    this.info.text = Language.Trans("##1130", new object[]{
                        Player.Instance.Silver.ToString("N0"),
                        this.conditionCell.Value.ToString("N0"),
                    });

                    this.button.transform.Find("Text").GetComponent<LanguageTransUtils>().Text = "##10724";
                }
                break;

            case ConditionType.Coin:
                this.icon.gameObject.SetActive(true);
                this.icon.sprite = ResourceManager.Instance.GetAsset<Sprite>("RestIconGold");
                this.icon.SetNativeSize();

                if (flag)
                {
                    this.info.text = Language.Trans("##1129", new object[]{
                        Player.Instance.Gold.ToString("N0"),
                        this.conditionCell.Value.ToString("N0"),
                    });
                }
                else
                {
                    this.info.text = Language.Trans("##1130", new object[]{
                        Player.Instance.Gold.ToString("N0"),
                        this.conditionCell.Value.ToString("N0"),
                    });

                    this.button.transform.Find("Text").GetComponent<LanguageTransUtils>().Text = "##10724";
                }
                break;

            // The building name comes from the config for conditionCell.Sid. Value is passed as an
            // object without "N0" formatting, so it keeps its default string form.
            case ConditionType.Building:
                this.icon.gameObject.SetActive(false);
                if (flag)
                {
                    this.info.text = Language.Trans("##1131", new object[]{
                        BaseConfig<Building, BuildingFactory>.GetConfig(this.conditionCell.Sid).Name,
                        this.conditionCell.Value,
                    });
                }
                else
                {
                    this.info.text = Language.Trans("##1132", new object[]{
                        BaseConfig<Building, BuildingFactory>.GetConfig(this.conditionCell.Sid).Name,
                        this.conditionCell.Value,
                    });
                }
                break;

            // The soldier texts take only the configured name and no Value.
            case ConditionType.Soldier:
                this.icon.gameObject.SetActive(false);
                if (flag)
                {
                    this.info.text = Language.Trans("##1156", new object[]{
                        BaseConfig<Soldier, SoldierFactory>.GetConfig(this.conditionCell.Sid).Name,
                    });
                }
                else
                {
                    this.info.text = Language.Trans("##1157", new object[]{
                        BaseConfig<Soldier, SoldierFactory>.GetConfig(this.conditionCell.Sid).Name,
                    });
                }
                break;

            // Uses the same met/unmet text keys as the Building case, with the technology config
            // supplying the name.
            case ConditionType.Technology:
                this.icon.gameObject.SetActive(false);
                if (flag)
                {
                    this.info.text = Language.Trans("##1131", new object[]{
                        BaseConfig<Technology, TechnologyFactory>.GetConfig(this.conditionCell.Sid).Name,
                        this.conditionCell.Value,
                    });
                }
                else
                {
                    this.info.text = Language.Trans("##1132", new object[]{
                        BaseConfig<Technology, TechnologyFactory>.GetConfig(this.conditionCell.Sid).Name,
                        this.conditionCell.Value,
                    });
                }
                break;

            // The sprite comes from the prop config's icon field. This case neither calls
            // SetActive nor SetNativeSize on the icon.
            case ConditionType.Prop:
                this.icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(BaseConfig<Prop, PropFactory>.GetConfig(this.conditionCell.Sid).icon);
                if (flag)
                {
                    // Passes three arguments: the configured prop name, the count the player owns
                    // from PropMgr, and the required Value.
                    this.info.text = Language.Trans("##1180", new object[]{
                        BaseConfig<Prop, PropFactory>.GetConfig(this.conditionCell.Sid).Name,
                        Player.Instance.PropMgr.GetProp(this.conditionCell.Sid).Count,
                        this.conditionCell.Value,
                    });
                }
                else
                {
                    this.info.text = Language.Trans("##1181", new object[]{
                        BaseConfig<Prop, PropFactory>.GetConfig(this.conditionCell.Sid).Name,
                        Player.Instance.PropMgr.GetProp(this.conditionCell.Sid).Count,
                        this.conditionCell.Value,
                    });

                    this.button.transform.Find("Text").GetComponent<LanguageTransUtils>().Text = "##10724";
                }
                break;

            // Only the required legion level is passed. The current level is not part of the text.
            case ConditionType.LegionLevel:
                this.icon.gameObject.SetActive(false);
                if (flag)
                {
                    this.info.text = Language.Trans("##LegionTechTree_LegionLevel", new object[]{
                        this.conditionCell.Value,
                    });
                }
                else
                {
                    this.info.text = Language.Trans("##LegionTechTree_LegionLevel1", new object[]{
                        this.conditionCell.Value,
                    });
                }
                break;

            case ConditionType.LegionTech:
                this.icon.gameObject.SetActive(false);
                if (flag)
                {
                    this.info.text = Language.Trans("##1131", new object[]{
                        BaseConfig<LegionTech, LegionTechFactory>.GetConfig(this.conditionCell.Sid).Name,
                        this.conditionCell.Value,
                    });
                }
                else
                {
                    this.info.text = Language.Trans("##1132", new object[]{
                        BaseConfig<LegionTech, LegionTechFactory>.GetConfig(this.conditionCell.Sid).Name,
                        this.conditionCell.Value,
                    });
                }
                break;

            // The icon is taken from the prop whose Sid is LegionCfg.LegionDonationPropSid. The
            // current tech point total comes from the player's own legion TechMgr.
            case ConditionType.LegionTechPoint:
                this.icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(BaseConfig<Prop, PropFactory>.GetConfig(LegionCfg.LegionDonationPropSid).icon);
                if (flag)
                {
                    this.info.text = Language.Trans("##1129", new object[]{
                        Player.Instance.LegionMgr.Self.TechMgr.TechPoint,
                        this.conditionCell.Value,
                    });
                }
                else
                {
                    this.info.text = Language.Trans("##1130", new object[]{
                        Player.Instance.LegionMgr.Self.TechMgr.TechPoint,
                        this.conditionCell.Value,
                    });
                }
                break;
        }
        // Runs for every type, including any type the switch does not list.
        this.rwicon.sprite = ResourceManager.Instance.GetAsset<Sprite>(flag ? "pb_icon_r" : "pb_icon_x");
        // The button shows only when Check() was false.
        this.button.gameObject.SetActive(!flag);
    }

    /// <summary>
    /// Routes a click to a navigation or window action based on the condition type. Every branch
    /// reads conditionCell, so SetData must already have run.
    /// </summary>
    private void ButtonHandler()
    {
        switch (this.conditionCell.Type)
        {
            case ConditionType.Building:
                var topWindow = UIManager.Instance.GetTopWindow();
                // If the top window's Key.Sid already equals the cell's Sid, the else branch
                // reshows that window on page 1 instead of closing and reopening everything.
                if (topWindow == null || topWindow.Key.Sid != conditionCell.Sid)
                {
                    BuildingType bt = (BuildingType)conditionCell.Sid;

                    // Special case for BingGongChang. If the top window has Sid 160, it is closed.
                    // If the window under it has Sid 6, that ArsenalWindow is reshown on page 3
                    // and the handler stops there. Otherwise control falls through to the general
                    // navigation.
                    if (bt == BuildingType.BingGongChang)
                    {
                        if (topWindow != null && topWindow.Key.Sid == 160)
                        {
                            topWindow.Close();
                            topWindow = UIManager.Instance.GetTopWindow();
                            if (topWindow != null && topWindow.Key.Sid == 6)
                            {
                                (topWindow as ArsenalWindow).ReShow(3);
                                break;
                            }
                        }

                    }

                    // All windows are closed first, so the HintUtils call below always starts from
                    // an empty window stack.
                    UIManager.Instance.CloseAllWindows();
                    switch (bt)
                    {
                        case BuildingType.ShiZhengTing:
                            HintUtils.ToBuilding_CenterBase(CenterbaseWindow.PageIndex.Upgrade);
                            break;
                        case BuildingType.YiYuan:
                            HintUtils.ToBuilding_Hospital(HospitalWindow.PageIndex.Upgrade);
                            break;
                        case BuildingType.BuBingYing:
                            HintUtils.ToBuilding_InfantryBattalion(InfantryBattalionWindow.PageIndex.Upgrade);
                            break;
                        case BuildingType.QiBingYing:
                            HintUtils.ToBuilding_CavalryBattalion(CavalryBattalionWindow.PageIndex.Upgrade);
                            break;
                        case BuildingType.PaoBingYing:
                            HintUtils.ToBuilding_ArtilleryBattalion(ArtilleryBattalionWindow.PageIndex.Upgrade);
                            break;
                        case BuildingType.BingGongChang:
                            HintUtils.ToBuilding_Arsenal(ArsenalWindow.PageIndex.Upgrade);
                            break;
                        case BuildingType.LiaoWangTa:
                            HintUtils.ToBuilding_Tower(TowerWindow.PageIndex.Upgrade);
                            break;
                        case BuildingType.ZhanZhengDiaoXiang:
                            HintUtils.ToBuilding_WarStatues();
                            break;
                        case BuildingType.CanMouBu:
                            HintUtils.ToBuilding_Staff(StaffWindow.PageIndex.Upgrade);
                            break;
                        case BuildingType.CangKu:
                            HintUtils.ToBuilding_Warehouse(WarehouseWindow.PageIndex.Upgrade);
                            break;
                        case BuildingType.DuChang:
                            HintUtils.ToBuilding_Gambiling();
                            break;
                        case BuildingType.JunYing:
                            HintUtils.ToBuilding_Barracks(BarracksWindow.PageIndex.Upgrade);
                            break;
                        // The three source buildings have no dedicated window. The building Sid is
                        // cast through int to SourceBuildingType, GetSourceOrLoc returns the
                        // building's location byte, and that location is opened on its Upgrade
                        // page.
                        case BuildingType.FaMuChang:
                        case BuildingType.TieKuangChang:
                        case BuildingType.ZhuBiChang:
                            Player.Instance.City.GetSourceOrLoc((SourceBuildingType)(int)conditionCell.Sid, out byte loc);
                            HintUtils.ToBuilding_SourceBuilding(loc, SourceBuildingWindow.PageIndex.Upgrade);
                            break;
                    }
                }
                else
                {
                    // Reached when the matching window is already on top.
                    topWindow.ReShow(1);
                }
                break;
            case ConditionType.Soldier:
                // Finds the soldier's producing building from the soldier config's buildingSid,
                // asks that BattalionBuilding for the soldier's index, and sends the index with
                // "Recurit_PageTarget".
                int soldierIndex = (Player.Instance.City.GetFuncBuilding((ushort)(BaseConfig<Soldier, SoldierFactory>.GetConfig(this.conditionCell.Sid).buildingSid)) as BattalionBuilding).GetSoldierIndex(this.conditionCell.Sid);
                Core.CMDCenter.DispatchCmd("Recurit_PageTarget", new object[] { soldierIndex });
                break;
            case ConditionType.Wood:
            case ConditionType.Iron:
            case ConditionType.Silver:
                // Passes both the condition type and the required amount to the window.
                UIManager.Instance.ShowWindow((ushort)131/* WINDOW_DEF.UI_MARKET_WINDOW */, new object[] { conditionCell.Type, conditionCell.Value });
                break;
            case ConditionType.Coin:
                TipsCoontrol.Show("功能未开发，应该跳转到充值界面", 24);
                break;
            // Follows the same close-160-then-check-6 pattern as the BingGongChang case, but calls
            // ForceTechnology with the cell's Sid.
            case ConditionType.Technology:
                var topWindow2 = UIManager.Instance.GetTopWindow();
                if (topWindow2 != null && topWindow2.Key.Sid == 160)
                {
                    topWindow2.Close();
                    topWindow2 = UIManager.Instance.GetTopWindow();
                    if (topWindow2 != null && topWindow2.Key.Sid == 6)
                    {
                        (topWindow2 as ArsenalWindow).ForceTechnology(conditionCell.Sid);
                        break;
                    }
                }
                // Reached when no ArsenalWindow was found under the closed window. All windows are
                // closed, then "Hint_Start" is dispatched with 6.
                UIManager.Instance.CloseAllWindows();
                CMDCenter.DispatchCmd("Hint_Start", 6);
                break;
            case ConditionType.LegionLevel:
            case ConditionType.LegionTech:
            case ConditionType.LegionTechPoint:
                // The legion types leave the action to whoever set Callback. The null-conditional
                // call makes this a no-op when nothing was set.
                this.Callback?.Invoke(this.conditionCell);
                break;
            case ConditionType.Prop:
                // Opens window 137 and passes the prop Sid as its argument.
                UIManager.Instance.ShowWindow(137, this.conditionCell.Sid);
                break;
        }
    }

    /// <summary>
    /// type 0 loads ConditionItem.prefab, and any other value loads ConditionItem_1.prefab, so both
    /// 1 and -1 pick the second prefab. The instance is created with no parent, so the caller must
    /// place it.
    /// </summary>
    public static ConditionItem CreateInstant(int type = 0)
    {
        if (type == 0)
        {
            return ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Condition/ConditionItem.prefab", null, false).GetComponent<ConditionItem>();
        }
        else
        {
            return ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Common/Condition/ConditionItem_1.prefab", null, false).GetComponent<ConditionItem>();
        }
    }

    /// <summary>
    /// Ignores both cmd and args and always redraws, so commands about unrelated buildings or props
    /// still trigger a refresh.
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        this.UpdateDisplay();
    }
}

/*
 * Edits one troop: its leader, its sub-leaders, one soldier slot per type, the power and the count
 * limit, plus a confirm button whose label depends on the mode. SetInitParams must run before
 * Start, since Start calls UpdateDisplay, which reads troops. Edits do not change troops locally:
 * each handler sends a request object through Exec, and the view redraws when Troops_Update or
 * Soldier_UpdateBatch arrives. While troops.IsBattle() is true, the edit handlers return early and
 * the max and confirm buttons are grayed and disabled. In select and battle modes, confirm passes
 * the troop to Listener before closing.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TroopsSettingWindow : UIWindow
{
    /// <summary>
    /// Mode values come from args[0]. Only TYPE_BATTLE reads a map target and shows a march time,
    /// and TYPE_BATTLE and TYPE_Select both invoke the listener on confirm.
    /// </summary>
    public const byte TYPE_DEFAULT = 1;
    public const byte TYPE_Select = 2;
    public const byte TYPE_BATTLE = 3;

    [SerializeField]
    UIText powerTxt = null;
    [SerializeField]
    UIText soldier_count = null;
    [SerializeField]
    UIImage leaderIcon = null;
    [SerializeField]
    UIImage leaderAddIcon = null;
    [SerializeField]
    HeroHeadItem[] subLeaderIcons = null;
    [SerializeField]
    Buttongroup leaderCancelButtonGroup = null;
    [SerializeField]
    Buttongroup leaderSettingButtongGroup = null;
    [SerializeField]
    UIButton max_btn = null;
    [SerializeField]
    UIButton confirm_btn = null;
    [SerializeField]
    FormationSoldierItem[] soldier_items = null;

    byte modeType = 0;
    NormalizeTroops troops = null;
    MapDataBase targetData = null;

    /// <summary>
    /// The leader slot clicked in the setting group, kept until HeroListWindow reports a hero.
    /// </summary>
    int selectLeaderIndex = 0;

    Dictionary<byte, Soldier> soliders = new Dictionary<byte, Soldier>(3);

    System.Action<NormalizeTroops> m_listener;

    public System.Action<NormalizeTroops> Listener
    {
        // Removing before adding means assigning the same delegate twice still registers it once.
        // Assignment adds to existing handlers and does not replace them.
        set
        {
            m_listener -= value;
            m_listener += value;
        }
        get
        {
            return m_listener;
        }
    }

    protected override void Start()
    {
        backButton.onClick.AddListener(Close);
        max_btn.onClick.AddListener(MaxButtonClick);
        confirm_btn.onClick.AddListener(ConfirmButtonClick);

        leaderCancelButtonGroup.listener += CancelLeaderButtonGroupHandler;
        leaderSettingButtongGroup.listener += SettingLeaderButtonGroupHandler;

        this.RegistCmd("Troops_Update");
        this.RegistCmd("Soldier_UpdateBatch");
        this.RegistCmd("PlayerLogin");

        for (int i = 0; i < soldier_items.Length; i++)
        {
            var si = soldier_items[i];
            si.Listener += TroopsSettingClickHandler;
        }

        UpdateDisplay();

        // The sub-leader heads are grayed once, after the first UpdateDisplay.
        for (int i = 0; i < subLeaderIcons.Length; i++)
        {
            HeroHeadItem hhi = subLeaderIcons[i];
            hhi.GetComponent<UIImage>().SetGray(true, true);
        }
    }

    public void UpdateDisplay()
    {
        titleText.text = troops.Name;

        Hero leader = troops.Leader;

        // With no leader, the add icon becomes the button's target graphic, so press feedback
        // shows on it instead of the empty sprite.
        if (leader == null)
        {
            leaderIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>("empty");
            leaderIcon.GetComponent<UIButton>().targetGraphic = leaderAddIcon;
            leaderAddIcon.enabled = true;
        }
        else
        {
            leaderIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(leader.t_headIcon);
            leaderIcon.GetComponent<UIButton>().targetGraphic = leaderIcon;
            leaderAddIcon.enabled = false;
        }

        List<Hero> lhs = troops.SubLeaders;

        // SubLeaders must not hold more entries than subLeaderIcons. Icons past the list's end
        // keep whatever hero they had before.
        for (int i = 0; i < lhs.Count; i++)
        {
            subLeaderIcons[i].Hero = (lhs[i]);
        }

        List<ushort> hids = troops.GetLeaderSids();

        for (int i = 0; i < hids.Count; i++)
        {
            // A cancel button shows only for slots whose leader sid is nonzero; zero means the
            // slot is empty.
            leaderCancelButtonGroup.buttons[i].gameObject.SetActive(hids[i] != 0);
        }

        UpdateStatusDisplay();
    }

    private void UpdateStatusDisplay()
    {
        soldier_count.text = Language.Trans("##1630", troops.GetMaxCount());
        powerTxt.text = troops.GetPower().ToString();

        // Outside battle, each slot shows the preset soldier for its type. In battle, it shows the
        // first soldier actually assigned to that type.
        if (!troops.IsBattle())
        {
            max_btn.SetGray(false);
            max_btn.enabled = true;
            confirm_btn.SetGray(false);
            confirm_btn.enabled = true;

            if (modeType == TYPE_BATTLE)
            {
                // A troop that is not enabled gets the plain label, with no march time.
                if (!troops.IsEnable())
                {
                    confirm_btn.Text = Language.Trans("##8076");
                }
                else
                {
                    // The formatted march time to targetData sits in white above the label on a
                    // second line.
                    confirm_btn.Text = string.Format("<color=white>{0}</color>\n{1}", Number2StringUtils.Number2Time(troops.GetMarchTime(targetData)), Language.Trans("##8076"));
                }
            }
            else
            {
                confirm_btn.Text = Language.Trans("##8045");
            }

            for (int i = 0; i < soldier_items.Length; i++)
            {
                Soldier soldier = troops.GetPresetSoldier(soldier_items[i].Type);
                int maxCount = troops.GetMaxCount(soldier_items[i].Type);

                if (soldier != null)
                {
                    soldier_items[i].SetData(soldier, maxCount);
                }
                else
                {
                    soldier_items[i].SetData(null, maxCount);
                }
            }
        }
        else
        {
            max_btn.SetGray(true);
            max_btn.enabled = false;

            confirm_btn.Text = Language.Trans("##8045");
            confirm_btn.SetGray(true);
            confirm_btn.enabled = false;

            for (int i = 0; i < soldier_items.Length; i++)
            {
                List<Soldier> soldiers = troops.GetSoldierByType(soldier_items[i].Type);
                int maxCount = troops.GetMaxCount(soldier_items[i].Type);

                if (soldiers.Count>0)
                {
                    soldier_items[i].SetData(soldiers[0], maxCount);
                }
                else
                {
                    soldier_items[i].SetData(null, maxCount);
                }
            }
        }
    }

    void ConfirmButtonClick()
    {
        // In default mode, confirm only sends the census and closes.
        if (modeType == TYPE_BATTLE || modeType == TYPE_Select)
        {
            m_listener?.Invoke(troops);
        }

        Player.Instance.GuideCensusManager.SendCensus(GuideCensusManager.FormationSure);
        Close();
    }

    void MaxButtonClick()
    {
        // Nothing happens without a leader in slot 0.
        if (troops.GetLeader(0) == null)
        {
            return;
        }

        if (!troops.IsBattle())
        {
            // The even entries 0, 2 and 4 hold the best soldier sid for each preset slot. For
            // example, presets {5,0,7} against maxValues {5,_,9,_,7,_} differ at i=1, so one
            // request is sent with (5,9,7). If all three match, nothing is sent.
            int[] maxValues = Player.Instance.BattalionMgr.GetMaxPowerTroops(troops);
            ushort[] soldierSids = troops.GetPresetSoldiers();

            for (int i = 0; i < soldierSids.Length; i++)
            {
                if (soldierSids[i] != maxValues[i * 2])
                {
                    new RqtTroopsMaxPoweSetting(troops.ID, (ushort)maxValues[0], (ushort)maxValues[2], (ushort)maxValues[4]).Exec();
                    return;
                }
            }
        }
    }

    void CancelLeaderButtonGroupHandler(RadioButton btn)
    {
        if (btn == null)
        {
            return;
        }

        // The group is cleared before the battle check, so no selection stays set even when the
        // edit is refused.
        leaderCancelButtonGroup.UnSelectBtn();

        if (troops.IsBattle())
        {
            return;
        }

        SettingLeader(null, btn.Index);
    }

    void SettingLeaderButtonGroupHandler(RadioButton btn)
    {
        if (btn == null)
        {
            return;
        }

        // Stored before the battle check; only HeroSelectHandler reads it later.
        selectLeaderIndex = btn.Index;
        leaderSettingButtongGroup.UnSelectBtn();

        if (troops.IsBattle())
        {            
            return;
        }

        // Only slot 0 opens the hero list; any other slot just shows a tip.
        if (btn.Index != 0)
        {
            TipsCoontrol.Show(Language.Trans("##1472"), 24);
        }
        else
        {
            // A handler is added to the window returned by each ShowWindow call.
            UIWindow uiWindow = UIManager.Instance.ShowWindow(WINDOW_DEF.HeroListWindow, (byte)1);

            (uiWindow as HeroListWindow).Listener += HeroSelectHandler;
        }
    }

    void TroopsSettingClickHandler(byte soldierType)
    {
        // Choosing soldiers requires a leader and a troop that is not in battle.
        if (troops.Leader == null)
        {
            return;
        }

        if (troops.IsBattle())
        {
            return;
        }

        UIWindow uiWindow = UIManager.Instance.ShowWindow(WINDOW_DEF.ChooseSoldierWindow, soldierType);

        (uiWindow as ChooseSoldierWindow).Listener += SoldierSelectHandler;
    }

    public void HeroInfowButtonClick()
    {
        if (troops.IsEnable())
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.HeroPropertyWindow, troops.GetShowStatusProperty());
        }
    }

    void SettingLeader(Hero hero, int index)
    {
        // A null hero sends sid 0, which clears the slot at that index.
        new RqtTroopsLeaderSetting(troops.ID, (ushort)(hero == null ? 0 : hero.Sid), index).Exec();
    }

    void HeroSelectHandler(Hero hero)
    {
        SettingLeader(hero, selectLeaderIndex);
    }

    void SoldierSelectHandler(Soldier soldier)
    {
        // A request is sent only when the troop's count for this soldier is not already the
        // maximum for its type.
        if (troops.GetSoldier(soldier.Sid).Count != troops.GetMaxCount(soldier.type))
        {
            new RqtTroopsSoldierSetting(troops.ID, soldier.Sid).Exec();
        }
    }

    public override void SetInitParams(params object[] args)
    {
        // The argument order is a boxed byte mode, then the troop, then a MapDataBase only in
        // battle mode.
        modeType = (byte)args[0];
        troops = args[1] as NormalizeTroops;
        if (modeType == TYPE_BATTLE)
        {
            targetData = args[2] as MapDataBase;
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Troops_Update" || cmd == "Soldier_UpdateBatch")
        {
            UpdateDisplay();
        }
        else if (cmd == "PlayerLogin")
        {
            // Replaces the held troop with the manager's current object for the same ID before
            // redrawing.
            troops = Player.Instance.BattalionMgr.GetNormalizeTroops(troops.ID);
            UpdateDisplay();
        }
    }
}

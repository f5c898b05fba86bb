/*
 * Shows the city-wall defence panel and drives it: the garrison troop slot, the wall value bar
 * with its countdown, and the fire and full-repair coin buttons. UpdateDisplay rebuilds every
 * widget from Player.Instance state. It runs once in Start after the commands are registered. It
 * runs again on troop, login and defence events, on RqtDefenseSetting responses, and when a cached
 * countdown reaches zero. The button handlers only send requests and leave the redraw to those
 * events.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

public class CityDefendSettingPanel : NetWorkCmdComponent
{

    [SerializeField]
    protected NormalizeTroopsItem m_troopsItem = null;
    [SerializeField]
    protected UIText m_defenceValueTxt = null;        //防御值
    [SerializeField]
    protected ProgressBar m_defenceValueProgress = null;    //防御值进度
    [SerializeField]
    protected UIText m_defenceValueRemainingTxt = null;    //防御值剩余时间
    [SerializeField]
    protected UIButton m_defenceButton = null;          //防御按钮
    [SerializeField]
    protected UIText m_fireDescTxt = null;          //震慑提示
    [SerializeField]
    protected UIText m_fireRemainingTxt = null;         //震慑剩余时间
    [SerializeField]
    protected UIButton m_fireButton = null;          //震慑金币按钮
    [SerializeField]
    protected UIButton m_defenceGoldButton = null;          //防御增加金币按钮

    /// <summary>
    /// Coin amount passed to PrompTools.CheckCoin before RqtOutFire is sent, and also shown as the
    /// fire button's text.
    /// </summary>
    private const int OUT_FIRE = 20;
    /// <summary>
    /// Coin amount passed to PrompTools.CheckCoin before RqtAddAllDefenceValue is sent, and shown
    /// on the full-repair button.
    /// </summary>
    private const int OUT_FIRE_FIXWALL = 1000;

	private void Start () {

        this.RegistCmd("ServerTime");
        this.RegistCmd("Defence_Update");
        this.RegistCmd("Troops_Update");
        this.RegistCmd("PlayerLogin");


        // Every click on the troop slot opens TroopsWindow in its Select mode, whatever click type
        // byte the item reports.
        m_troopsItem.Listener += TroopsItemClick;

        UpdateDisplay();

	}

    /// <summary>
    /// Gray and disabled always change together: true grays the button and turns it off, and false
    /// restores both.
    /// </summary>
    private void UnEnableButton(UIButton button,bool b)
    {
        button.SetGray(b);
        button.enabled = !b;
    }

    /// <summary>
    /// Seconds left, cached by UpdateDisplay. HandlerCmd recomputes them only while they are above
    /// zero, so a zero value stops the per-tick updates until the next rebuild.
    /// </summary>
    private int defenceDuration=0;
    private int fireDuration=0;
    
    public void UpdateDisplay()
    {

        // ID 0 means no garrison troop. That case and a troop that is currently in battle are both
        // shown as an empty NormalizeTroops(0) slot.
        byte id = Player.Instance.Wall.DefenseTroopID;
        if (id == 0)
        {
            m_troopsItem.Troops = new NormalizeTroops(0);
        }
        else
        {
            NormalizeTroops troops = Player.Instance.BattalionMgr.GetNormalizeTroops(id);
            if (troops.IsBattle())
            {
                m_troopsItem.Troops = new NormalizeTroops(0);
            }
            else
            {
                m_troopsItem.Troops = troops;
            }
        }

        CityWall wall = Player.Instance.Wall;
        m_defenceValueTxt.text = Language.Trans("##1546", wall.WallValue.ToString("N0"), wall.MaxWallValue.ToString("N0"));
        m_defenceValueProgress.Percent = (float)wall.WallValue / (float)wall.MaxWallValue;
        // Remaining time is state 132 minus the server UTC clock. For example, a state of 1000 and
        // a clock of 940 give 60, shown as a time string. Zero or below clears the text.
        defenceDuration = Player.Instance.MainState.GetState(132) - ServerDateSync.Instance.ServerUTC;
        if (defenceDuration <= 0)
        {
            m_defenceValueRemainingTxt.text = "";
        }
        else
        {
            m_defenceValueRemainingTxt.text = Number2StringUtils.Number2TimeString(defenceDuration);
        }

        m_fireButton.Text = OUT_FIRE.ToString("N0");
        // The fire button works only while the fire countdown is positive. A non-positive result
        // is clamped to 0, so the ServerTime tick skips it.
        fireDuration = wall.GetWallFireDuration();
        if(fireDuration<=0)
        {
            UnEnableButton(m_fireButton, true);
            fireDuration = 0;

            m_fireDescTxt.text = Language.Trans("##1541");
            m_fireRemainingTxt.text = "";
        }
        else
        {
            UnEnableButton(m_fireButton, false);

            m_fireDescTxt.text = Language.Trans("##1542");
            m_fireRemainingTxt.text = Number2StringUtils.Number2TimeString(fireDuration);
        }

        m_defenceGoldButton.Text = OUT_FIRE_FIXWALL.ToString("N0");

        // A full wall disables both repair buttons. Otherwise the free defence button stays off
        // while the defence countdown runs, and the coin button is enabled.
        if(wall.IsFull())
        {
            UnEnableButton(m_defenceButton, true);
            UnEnableButton(m_defenceGoldButton, true);
        }
        else
        {

            UnEnableButton(m_defenceButton, defenceDuration > 0);
            UnEnableButton(m_defenceGoldButton, false);
        }
    
    }

    void  TroopsItemClick(byte tp, NormalizeTroopsItem item)
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.TroopsWindow, TroopsWindow.Select);
    }

    public void DefenceAddButtonClick()
    {
        // Sent without any coin check, unlike the two coin buttons below.
        new RqtAddDefenceValue().Exec();
    }

    public void OutFireButtonClick()
    {
        if (PrompTools.CheckCoin(OUT_FIRE))
        {
            new RqtOutFire().Exec();
        }
    }

    public void DefenceAddAllButtonClick()
    {
        
        if (PrompTools.CheckCoin(OUT_FIRE_FIXWALL))
        {
            new RqtAddAllDefenceValue().Exec();
        }
    }

    public void HelpButtonClick()
    {
        PromtInfo info = new PromtInfo();
        info.text = Language.Trans("##1544");
        info.buttonStatus = 1;
        info.color = ColorCC.BUTTON_YELLOW;

        PromptPop.Show(info);
    }
    
    /// <summary>
    /// ServerTime ticks only update the countdown texts; the full rebuild runs only when the
    /// defence or fire timer reaches zero, or on troop, login or defence events.
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        
        if (cmd == "ServerTime")
        {
            //响应防御持续时间
            if(defenceDuration>0)
            {
                defenceDuration = Player.Instance.MainState.GetState(132) - ServerDateSync.Instance.ServerUTC;
                m_defenceValueRemainingTxt.text = Number2StringUtils.Number2TimeString(defenceDuration);
                if (defenceDuration <= 0)
                {
                    UpdateDisplay();
                }
            }

            //响应震慑时间
            if(fireDuration>0)
            {
                // When the fire countdown ends, UpdateDisplay resets the fire button and text.
                fireDuration = Player.Instance.Wall.GetWallFireDuration();
                m_fireRemainingTxt.text = Number2StringUtils.Number2TimeString(fireDuration);
                if (fireDuration <= 0)
                {
                    UpdateDisplay();
                }
            }
        }
        else if (cmd == "Troops_Update" || cmd=="PlayerLogin"||cmd=="Defence_Update")
        {
            UpdateDisplay();
        }
    }

    /// <summary>
    /// Only RqtDefenseSetting responses trigger a rebuild; responses to other requests are ignored
    /// here.
    /// </summary>
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if(requester is RqtDefenseSetting )
        {
            UpdateDisplay();
        }
    }

    public static GameObject ShowGameObject(Transform parent)
    {
        GameObject go = ResourceManager.Instance.InstantiateSync<GameObject>("UPrefabs/Window/Battalion/CityDefenseSettingPanel.prefab");
        go.transform.SetParent(parent, false);

        // Placed as the first sibling, so it sits behind sibling UI that is drawn after it in the
        // same parent.
        go.transform.SetAsFirstSibling();
        return go;
    }

}

/*
 * Shows a single button that rotates through the player's currently useful base buffs, showing one
 * buff's icon and remaining time at a time. Start registers three commands and builds the list.
 * The refresh and remove commands reload the list through UpdateUI. Update advances the shown
 * index every intervalTime seconds, and each ServerTime command redraws the icon and countdown for
 * the current index. Page 0 of ChooseMenu opens the full buff window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;
using UnityEngine.EventSystems;

public class BaseGainBtn : BaseMenu
{
    [SerializeField]
    private Image btnImg = null;
    [SerializeField]
    private Text timeTxt = null;
    /// <summary>
    /// Snapshot of the useful buffs. It stays null until UpdateUI runs, so Update and the
    /// ServerTime handler check it first.
    /// </summary>
    private List<BaseGain> list;
    private float time = 0;
    private int index = 0;
    /// <summary>
    /// Seconds each buff stays shown before the index moves on; with 5, a list of 3 buffs cycles in
    /// about 15 seconds.
    /// </summary>
    private float intervalTime = 5;
    void Start()
    {
        this.RegistCmd("BaseGain_RefreshBuffTime");
        this.RegistCmd("ServerTime");
        this.RegistCmd("BaseGain_RemoveBuff");
        UpdateUI();
    }

    void UpdateUI()
    {
        list = Player.Instance.BaseGainMgr.GetBaseDataFromUsefulDatas();
        bool isHaveBuff = list.Count > 0;
        if (index >= list.Count)
        {
            index = 0;
        }
        // index is wrapped back to 0 when the list has shrunk, as the ServerTime handler
        // also does before use.
        btnImg.sprite = isHaveBuff ? ResourceManager.Instance.GetAsset<Sprite>(list[index].Icon) : ResourceManager.Instance.GetAsset<Sprite>("pb_map_img_36");
        // The countdown text is hidden when no buff is active, because the fallback sprite has no
        // time to show.
        timeTxt.gameObject.SetActive(isHaveBuff);
    }

    void Update()
    {
        if (list != null && list.Count > 0)
        {
            time += Time.deltaTime;
            if (time > intervalTime)
            {
                // Only the index changes here; the new icon and time appear on the next ServerTime
                // command.
                index++;
                if (index >= list.Count)
                {
                    index = 0;
                }
                time = 0;
            }
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "BaseGain_RefreshBuffTime")
        {
            UpdateUI();
        }
        else if (cmd == "ServerTime")
        {
            if (list != null && list.Count > 0)
            {
                if (index >= list.Count)
                {
                    index = 0;
                }
                btnImg.sprite = ResourceManager.Instance.GetAsset<Sprite>(list[index].Icon);
                timeTxt.text = Number2StringUtils.Number2Time_Ex(list[index].GetRemainingtime());
            }
            else
            {
                timeTxt.gameObject.SetActive(false);
            }
        }
        else if (cmd == "BaseGain_RemoveBuff")
        {
            UpdateUI();
        }
    }

    public override void ChooseMenu(int page, params object[] args)
    {
        if (page == 0)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.BaseGainWindow);
        }
    }

}

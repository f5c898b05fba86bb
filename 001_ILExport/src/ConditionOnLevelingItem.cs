/*
 * Row for a running build or technology upgrade that shows its name, a remaining-time countdown
 * and an accelerate button. Assigning Queue shows the row and subscribes to "ServerTime" commands,
 * and each command refreshes the countdown and button label; assigning null hides the row and
 * unsubscribes. Any queue that is not a BuildingBuildInfo is treated as a TechnologyUpgradingInfo.
 * The button label and the click action follow the same decisions: for buildings near the free
 * build time the coin request, for legion members who have not asked yet a help request, otherwise
 * the accelerate item window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Core;

public class ConditionOnLevelingItem : CmdComponent
{
    [SerializeField]
    protected Text name_txt;
    [SerializeField]
    protected Text remaining_txt;
    [SerializeField]
    protected UIButton accelerate_btn;
    private TimeQueue m_queue;
    public TimeQueue Queue
    {
        set
        {
            m_queue = value;
            if (m_queue != null)
            {
                SetEnabled(true);
                UpdateDisplay();
            }
            else
            {
                SetEnabled(false);
            }
        }
    }
    void Start()
    {
        accelerate_btn.onClick.AddListener(AccelerateButtonClick);
    }


    private void UpdateDisplay()
    {
        if (m_queue is BuildingBuildInfo)
        {
            BuildingBuildInfo building = m_queue as BuildingBuildInfo;
            // Width follows the text's preferred width plus 5; building names get a height of 80
            // and technology names a height of 30.
            name_txt.text = Player.Instance.City.GetBuilding(building.BuildingId).Name;
            (name_txt.transform as RectTransform).sizeDelta = new Vector2(name_txt.preferredWidth + 5, 80);
        }else
        {
            TechnologyUpgradingInfo tech = m_queue as TechnologyUpgradingInfo;
            name_txt.text = Player.Instance.TecMgr.GetTechnology(tech.TechnologySid).Name;
            (name_txt.transform as RectTransform).sizeDelta = new Vector2(name_txt.preferredWidth + 5, 30);
        }
            
        UpdateRemaining();
    }
    void UpdateRemaining()
    {
        // Read fresh on every ServerTime tick, so the label tracks the live countdown.
        int time = m_queue.GetRemainingtime();
        remaining_txt.text = Number2StringUtils.Number2TimeString(time);

        if (m_queue is BuildingBuildInfo)
        {
            
            // Below the player's free build time one label is used; otherwise the label depends on
            // legion membership and whether help was already requested.
            if (time < Player.Instance.GetFreeBuildTime())
            {
                accelerate_btn.Text = Language.Trans("##1182");

            }
            else
            {
                //如果是公会成员 并且还没请求过加速
                if (Player.Instance.LegionMgr.Self != null && !(m_queue as BuildingBuildInfo).IsAlreadyRequestTimeHeop)
                {
                    accelerate_btn.Text = Language.Trans("##1184");
                }else
                    accelerate_btn.Text = Language.Trans("##1134");
            }
        }
        else
        {
            //如果是公会成员 并且还没请求过加速
            if (Player.Instance.LegionMgr.Self != null && !(m_queue as TechnologyUpgradingInfo).IsAlreadyRequestTimeHeop)
            {
                accelerate_btn.Text = Language.Trans("##1184");
            }
            else accelerate_btn.Text = Language.Trans("##1134");
        }
    }
    void AccelerateButtonClick()
    {
        if (m_queue is BuildingBuildInfo)
        {
            var building = m_queue as BuildingBuildInfo;

            // At or under the free build time the build is finished through
            // RqtAccelerateBuildByCoin.
            if (m_queue.GetRemainingtime() <= Player.Instance.GetFreeBuildTime())
            {
                new RqtAccelerateBuildByCoin(building).Exec();
            }
            else
            {
                //如果是公会成员 并且还没请求过加速
                if (Player.Instance.LegionMgr.Self != null && !building.IsAlreadyRequestTimeHeop)
                {
                    // Help for a building is requested by the building queue's Id.
                    new RqtRequestTimeHelp_Building(building.Id).Exec();
                }
                else
                {
                    // The accelerate item window receives this queue as its argument.
                    UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow, m_queue);
                }
            }
        }
        else
        {
            //如果是公会成员 并且还没请求过加速
            if (Player.Instance.LegionMgr.Self != null && !(m_queue as TechnologyUpgradingInfo).IsAlreadyRequestTimeHeop)
            {
                // Help for a technology is requested by the queue's Id.
                new RqtRequestTimeHelp_Tech(m_queue.Id).Exec();
            }
            else
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.AcceleratePropWindow, m_queue);
            }
        }
    }


    void SetEnabled(bool b)
    {
        // Visibility and the ServerTime subscription change together, so a hidden row receives no
        // ticks.
        gameObject.SetActive(b);
        if (b)
        {
            this.RegistCmd("ServerTime", false, CmdPriority.HIGH);
        }
        else
        {
            this.UnRegistCmd("ServerTime");
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        // Only ServerTime is handled; other commands are ignored.
        if (cmd == "ServerTime")
        {
            UpdateRemaining();
        }
    }



}

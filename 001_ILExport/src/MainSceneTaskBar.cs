/*
 * Shows the player's main mission in a task bar and lets the player either go to it or claim its
 * reward. Every assignment to Mission redraws the text, background material and icons. Commands
 * registered in Awake re-read the main mission. When the reward for the shown mission arrives, a
 * claim animation swaps in the new mission at 0.3 s and tears itself down at 0.9 s. The requestNew
 * flag ties together OnClick, the animation, the command handler and the network failure path.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MainSceneTaskBar : NetWorkCmdComponent
{
    [SerializeField]
    private UIImage background = null;

    [SerializeField]
    private Text uiTaskMessage = null;
    [SerializeField]
    private GameObject icon1 = null;
    [SerializeField]
    private GameObject icon2 = null;
    [SerializeField]
    private GameObject animObj = null;

    [SerializeField]
    private GameObject[] particleObjs = null;

    /// <summary>
    /// Holds the background's own material, so it can be restored when the mission is not complete.
    /// </summary>
    private Material defaultMat = null;

    private bool requestNew = false;

    private Mission _mission;
    public Mission Mission
    {
        get
        {
            return _mission;
        }
        
        set
        {
            // Redraws even when the same mission is assigned again.
            _mission = value;
            UpdateDisplay();
        }
    }
    protected override void Awake()
    {
        base.Awake();

        // Assigning through the property draws the bar before any command arrives.
        Mission = Player.Instance.MissionMgr.MainMission;

        this.RegistCmd("MissionRefresh", false);
        this.RegistCmd("MissionRecived", false);
        this.RegistCmd("Change_Language", false);
    }

    IEnumerator PrintTask()
    {
        foreach (var mission in BaseConfig<Mission, MissionFactory>.GetConfigs().Values)
        {
            Debug.LogFormat("{0}    {1}\n{2}", mission.Sid, mission.Name, mission.Detailed);
            yield return 0;
        }

    }

    public void UpdateDisplay()
    {
        if (Mission != null)
        {
            Core.StringUtil.SetTextWithEllipsis(uiTaskMessage, Mission.Detailed, "...");

            bool complete = Mission.IsCompleted;
            // Captured only once, before the flow-light material can replace it; capturing later
            // could store the highlight as the default.
            if(defaultMat == null)
            {
                defaultMat = background.material;
            }
            background.material = complete ? ResourceManager.Instance.GetAsset<Material>("anima_mt_flowlight") : defaultMat;
            icon1.SetActive(!complete);
            icon2.SetActive(complete);

        }
        else
        {
            icon1.SetActive(true);
            icon2.SetActive(false);
            Core.StringUtil.SetTextWithEllipsis(uiTaskMessage, Core.Language.Trans("##8225"), "...");
        }
    }

    public void UpdateMission(bool useAnim = false)
    {
        // With animation, the mission swap happens inside Play after a delay instead of at once.
        if (useAnim)
        {
            Play();
        }
        else
        {
            Mission = Player.Instance.MissionMgr.MainMission;
        }
    }

    void Play()
    {
        Animator animator = animObj.GetComponent<Animator>();

        // The Animator is added when needed and destroyed at 0.9 s, so each play starts with a
        // fresh controller.
        if (animator == null)
            animator = animObj.AddComponent<Animator>();

        animator.runtimeAnimatorController = ResourceManager.Instance.InstantiateSync<RuntimeAnimatorController>("Atlas/Anima/Animation/MainTask/anima_c_quest_getting.controller");
 
        // Turning the object off and on restarts it, so the newly assigned controller plays from
        // its start.
        gameObject.SetActive(false);
        gameObject.SetActive(true);

        foreach (GameObject obj in particleObjs)
        {
            obj.SetActive(true);
        }
        
        // At 0.3 s into the animation, the text and icons switch to the current main mission.
        DelayTime(0.3f, delegate(float f){
            Mission = Player.Instance.MissionMgr.MainMission;
        });
     
        // At 0.9 s, removes the animator, hides the particles and allows clicks again.
        DelayTime(0.9f, delegate (float f) {
            Destroy(animator);
            foreach (GameObject obj in particleObjs)
            {
                obj.SetActive(false);
            }
            requestNew = false;
        });
    }

    public void OnClick()
    {
        if (Mission != null)
        {
            // Blocks repeated reward requests until the claim animation ends, another mission's
            // reward arrives or the request is refused, each of which clears the flag.
            if (!requestNew)
            {
                if (Mission.IsCompleted)
                {
                    requestNew = true;
                    ( new RqtReciveMissionAward(Mission)).Exec();
                }
                else
                {
                    this.Mission.Go();
                }
            }
           
        }
        else
        {
            TipsCoontrol.Show(Core.Language.Trans("##8225"),24);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if("PlayerLogin" == cmd)
        {
            Mission = Player.Instance.MissionMgr.MainMission;
        }
        else if ("MissionRecived" == cmd)
        {
            Mission mission = args[0] as Mission;
            // A matching Sid means the shown mission's reward arrived, so it animates; any other
            // mission refreshes at once and releases the click lock.
            if(Mission != null && mission.Sid == Mission.Sid)
            {
                UpdateMission(true);
            }
            else
            {
                requestNew = false;
                UpdateMission(false);
            }
        }
        else if ("MissionRefresh" == cmd)
        {
            Mission = Player.Instance.MissionMgr.MainMission;
        }
        else if(cmd == "Change_Language")
        {
            UpdateDisplay();
        }
    }

    private void OnDisable()
    {
        background.transform.localScale = Vector3.one;
    }
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        // A nonzero Code means the reward request was refused, so clicks are released without
        // animation.
        if (requester is RqtReciveMissionAward && requester.Code != 0)
        {
            requestNew = false;
        }
    }
}

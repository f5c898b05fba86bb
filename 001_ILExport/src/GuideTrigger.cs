/*
 * Marks a Unity UI object as the target of one step of a new-player guide, identified by a
 * GuideEnum and a priority. Start registers the component with GuideTriggerControl, and OnDestroy
 * removes it. LaunchTrigger, ShutDownTrigger, Pause and Unpause only change the isLaunch and
 * isPause flags and then call UpdateState, which creates, hides, re-shows or closes the guide UI.
 * When the UI is shown, any configured dialogue plays first, and the arrow or blocking mask
 * appears only after DialogueClose. Window open and close commands pause the trigger while any
 * listed window is open.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;

public class GuideTrigger : CmdComponent
{
    [Header("备注")]
    [SerializeField]
    protected string todo;
    [SerializeField]
    [Header("引导SID")]
    protected GuideEnum guideEnum;
    /// <summary>
    /// The ID is taken from the static counter on first read, so instances are numbered in the
    /// order they are first asked: the first gets 0, the next 1. It keys the created guide UI and
    /// the close command.
    /// </summary>
    public int ID
    {
        get
        {
            if (id == -1)
            {
                id = IDIndex++;
            }
            return id;
        }
    }

    public GuideEnum GuideID
    {
        get
        {
            return guideEnum;
        }
        set
        {
            guideEnum = value;
        }
    }

    [SerializeField]
    [Header("引导箭头层级")]
    protected GuideArrowLevel uiLevel = GuideArrowLevel.CUSTOM;

    public GuideArrowLevel UILevel
    {
        get
        {
            return uiLevel;
        }
        set
        {
            uiLevel = value;
        }
    }

    [SerializeField]
    [Header("相同引导的优先级")]
    protected GuidePriority priority = GuidePriority.LEVEL_0;

    public GuidePriority Priority
    {
        get
        {
            return priority;
        }
        set
        {
            priority = value;
        }
    }

    [SerializeField]
    [Header("添加时是否立即触发")]
    protected bool triggleImmed = true;

    public bool TriggleImmed
    {
        get
        {
            return triggleImmed;
        }
        set
        {
            triggleImmed = value;
        }
    }

    [Header("打开窗口隐藏")]
    [SerializeField]
    protected List<WINDOW_DEF> hideWindowKey = null;

    [SerializeField]
    [Header("引导蒙层偏移设置")]
    protected Vector2 hOffset = Vector2.zero;
    [SerializeField]
    protected Vector2 vOffset = Vector2.zero;

    [Header("箭头偏移设置")]
    [SerializeField]
    protected Vector2 arrowOffset = Vector2.zero;

    public Vector2 ArrowOffset
    {
        set
        {
            arrowOffset = value;
        }
    }

    public Vector2 HOffset
    {
        set
        {
            hOffset = value;
        }
    }
    public Vector2 VOffset
    {
        set
        {
            vOffset = value;
        }
    }

    [SerializeField]
    [Header("如果有对话是否需要显示")]
    protected bool needShowDialogue = true;

    public bool NeedShowDialogue
    {
        set
        {
            needShowDialogue = value;
        }
    }
    [SerializeField]
    [Header("对话延迟播放")]
    protected float delayDialogue = 0f;

    public float DelayDialogue
    {
        set
        {
            delayDialogue = value;
        }
    }
    protected Component guideUI = null;

    /// <summary>
    /// Creates the list on first use. Duplicate keys are harmless because HandlerCmd only tests
    /// membership.
    /// </summary>
    public void SetHideWindowKey(WINDOW_DEF key)
    {
        if (hideWindowKey == null)
        {
            hideWindowKey = new List<WINDOW_DEF>();
        }
        hideWindowKey.Add(key);
    }
    protected bool isLaunch = false;

    protected bool isPause = false;

    protected bool isOverDialgue = false;

    protected bool isShowingDialogue = false;

    /// <summary>
    /// A repeat launch does nothing. Clearing isOverDialgue lets the dialogue play again on each
    /// new launch.
    /// </summary>
    public virtual void LaunchTrigger()
    {
        if (isLaunch)
            return;

        isLaunch = true;
        isOverDialgue = false;

        UpdateState();
    }

    public virtual void ShutDownTrigger()
    {
        if (!isLaunch)
            return;

        // Clearing the pause here means the next launch starts unpaused. UpdateState then sends
        // the close command.
        isLaunch = isPause = false;
        UpdateState();
    }

    public virtual void Pause()
    {
        if (isPause)
            return;
        isPause = true;
        UpdateState();
    }

    public virtual void Unpause()
    {
        if (!isPause)
            return;

        isPause = false;
        UpdateState();
    }

    /// <summary>
    /// Pauses this step and asks the control to launch this guide's triggers one priority level
    /// higher, for example from LEVEL_0 to the next level.
    /// </summary>
    public virtual void Continue()
    {
        if (!isLaunch)
            return;

        Pause();
        GuideTriggerControl.Instance.LaunchTriggles((ushort)this.guideEnum, (GuidePriority)(byte)((byte)this.priority + 1));
    }

    public virtual void CompleteStep()
    {
        if (!isLaunch)
            return;
        GuideTriggerControl.Instance.CompleteGuide(guideEnum);
    }


    /// <summary>
    /// Works like Continue(), but moves forward by the given number of priority levels instead of
    /// one.
    /// </summary>
    public virtual void Continue(byte offset)
    {
        if (!isLaunch)
            return;

        Pause();
        GuideTriggerControl.Instance.LaunchTriggles((ushort)this.guideEnum, (GuidePriority)(byte)((byte)this.priority + offset));
    }

    /// <summary>
    /// A pause only disables existing UI and does not destroy it. While running, UI is created only
    /// when none exists and no dialogue is on screen, because DialogueClose creates it afterwards.
    /// When not launched, the UI is closed.
    /// </summary>
    public virtual void UpdateState()
    {
        if (isLaunch)
        {
            if (isPause)
            {
                if (guideUI != null)
                {
                    SetGuideUIEnabled(false);
                }
            }
            else
            {
                if (guideUI == null)
                {
                    if (!isShowingDialogue)
                        ShowGuideUI();
                }
                else
                {
                    SetGuideUIEnabled(true);
                }
            }
        }
        else
        {
            DestoryGuideUI();
        }
    }

    /// <summary>
    /// Only ForceGuideArrow and GuideArrow are toggled. Any other component in guideUI is left as
    /// it is.
    /// </summary>
    protected virtual void SetGuideUIEnabled(bool b)
    {
        ForceGuideArrow fg = guideUI as ForceGuideArrow;
        if (fg != null)
        {
            fg.SetEnable(b);
        }
        else
        {
            GuideArrow gs = guideUI as GuideArrow;
            if (gs != null)
            {
                gs.SetEnable(b);
            }
        }
    }

    /// <summary>
    /// Dialogues are looked up per priority and shown at most once per launch, and only if
    /// needShowDialogue is set. guideUI stays null while the dialogue is open. Otherwise the
    /// config's isForce chooses between the blocking mask with offsets and a plain arrow.
    /// </summary>
    protected virtual void ShowGuideUI()
    {
        GuideData guideData = GuideData.GetConfig((ushort)guideEnum);
        var lst = guideData.GetDialoguesData((byte)priority);
        if (lst != null && !isOverDialgue && needShowDialogue)
        {
            isShowingDialogue = true;
            ForceGuideDialogue.Show(lst, guideEnum, delayDialogue).Callback = this.DialogueClose;
        }
        else
        {
            if (GuideData.GetConfig((ushort)guideEnum).isForce)
            {
                Debug.LogFormat("<新手引导>显示屏蔽层， sid ： {0}  ， id ： {1}，所属对象 {2}", guideData.Sid, this.ID, this.gameObject.name);
                guideUI = ForceGuideArrow.Create(this.transform as RectTransform, ID, hOffset, vOffset, arrowOffset, uiLevel);
            }
            else
            {
                guideUI = GuideArrow.Create(this.transform as RectTransform, uiLevel, ID, arrowOffset);
            }
        }
    }

    /// <summary>
    /// A dialogue-only guide completes as soon as its dialogue closes. Other guides mark the
    /// dialogue as done and show the arrow now if the trigger is still launched and unpaused. If it
    /// is paused, a later Unpause shows the arrow through UpdateState.
    /// </summary>
    protected virtual void DialogueClose()
    {
        isShowingDialogue = false;
        GuideData guideData = GuideData.GetConfig((ushort)guideEnum);
        if (guideData.type == GuideData.TYPE_DIALOGUE)
        {
            GuideTriggerControl.Instance.CompleteGuide(guideEnum);
        }
        else
        {
            isOverDialgue = true;
            if (isLaunch && !isPause)
                ShowGuideUI();
        }
    }

    /// <summary>
    /// Closing goes through a command carrying this ID rather than through the guideUI reference.
    /// </summary>
    protected virtual void DestoryGuideUI()
    {
        CMDCenter.DispatchCmd(CMDDef.NewGuide_CloseGuide, ID);
    }

    static int IDIndex = 0;
    int id = -1;

    /// <summary>
    /// These registrations deliver the window events that HandlerCmd reacts to.
    /// </summary>
    protected virtual void Start()
    {
        this.RegistCmd("UI_ShowWindow");
        this.RegistCmd("UI_CloseWindow");
        GuideTriggerControl.Instance.AddTrigger(this);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        DestoryGuideUI();
        GuideTriggerControl.Instance.RemoveTrigger(this);
    }

    /// <summary>
    /// Opening a listed window pauses the trigger. The else branch handles the only other
    /// registered command, window close, and unpauses only when no listed window is still open. For
    /// example, with {A, B}, closing A while B is open keeps the trigger paused.
    /// </summary>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (hideWindowKey != null)
        {
            if (cmd == "UI_ShowWindow")
            {
                // args[0] is expected to be a WindowDefine whose Sid converts to a WINDOW_DEF.
                WINDOW_DEF key = (WINDOW_DEF)(args[0] as WindowDefine).Sid;
                for (int i = 0; i < this.hideWindowKey.Count; i++)
                {
                    if (this.hideWindowKey[i] == key)
                    {
                        this.Pause();
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < this.hideWindowKey.Count; i++)
                {
                    if (UIManager.Instance.IsOpen(this.hideWindowKey[i]))
                    {
                        return;
                    }
                }
                this.Unpause();
            }
        }
    }
    
    /// <summary>
    /// Adds a new component on every call, while Get returns an existing one.
    /// </summary>
    public static GuideTrigger Attach(GameObject obj)
    {
        return obj.AddComponent<GuideTrigger>();
    }

    public static GuideTrigger Get(GameObject obj)
    {
        return obj.GetComponent<GuideTrigger>();
    }
}

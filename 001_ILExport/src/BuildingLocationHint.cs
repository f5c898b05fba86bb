/*
 * Drives a tutorial hint that points at a building by dispatching commands through CMDCenter and
 * reacting to the commands that come back. A "Hint_Start" command whose first argument equals
 * _hintID runs HandleHint, which shows the hint area and asks the main scene to focus on the
 * building. Hint and FastHint start a numbered flow and wait for
 * "MainScene_PreHintBuilding_Complete". ScrollToForce starts a focus flow and waits for
 * "MainScene_FoucsAreaComplete". The static flowNumber counter is shared by every instance, so
 * replies can be matched to the latest flow of this component.
 */
using Core;
using UnityEngine;

[RequireComponent(typeof(BuildingFocusArgments))]
public class BuildingLocationHint : HintEmlent
{
    public const int DefaultPage = -1;
    public const ushort HintSource = 14;
    [Header("引导区域偏移")]
    [SerializeField]
    protected Vector2 _offset;
    [Header("引导区域大小")]
    [SerializeField]
    protected Vector2 _size;

    /// <summary>
    /// Base behaviour shows the hint area and sends the focus request without a flow ID, so no
    /// completion reply is matched for it.
    /// </summary>
    protected override void HandleHint(HintConfig config, params object[] args)
    {
        _isHinting = true;
        CMDCenter.DispatchCmd("Hint_Show", transform, _offset, _size);
        BuildingFocusArgments focusArgments = GetComponent<BuildingFocusArgments>();
        CMDCenter.DispatchCmd("MainScene_FoucsArea", transform.position, focusArgments.SceneLT, focusArgments.SceneScale);
    }

    protected virtual void HandleHintComplete()
    {
    }

    protected int _flowID = 0;
    protected static int flowNumber = 0;
    protected virtual void Hint()
    {
        // Pre-increment starts IDs at 1, so a started flow never has the initial value 0; each new
        // flow replaces the one this component was waiting on.
        _flowID = ++flowNumber;
        this.RegistCmd("MainScene_PreHintBuilding_Complete", priority: CmdPriority.TutorialSys);
        BuildingFocusArgments focusArgments = GetComponent<BuildingFocusArgments>();
        CMDCenter.DispatchCmd("MainScene_PreHintBuilding", new BuildingHintArgment(_flowID, transform.position, focusArgments.Size, focusArgments.Offset));
    }

    protected virtual void FastHint()
    {
        _flowID = ++flowNumber;
        this.RegistCmd("MainScene_PreHintBuilding_Complete", priority: CmdPriority.TutorialSys);
        BuildingFocusArgments focusArgments = GetComponent<BuildingFocusArgments>();
        CMDCenter.DispatchCmd("MainScen_FastHintBuilding", new BuildingFastHintArgment(_flowID, transform.position, focusArgments.Size, focusArgments.Offset));
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "cmd_network")
        {
            HandlerNetWorkCmd(args[0] as MyNetRequester, args[1] as INetResponse);
        }
        else if (cmd == "Hint_Start")
        {
            // Start commands for other hints are ignored; args[0] must be a boxed int or the cast
            // throws.
            if ((int)args[0] != _hintID)
                return;
            HintConfig config = BaseConfig<HintConfig, HintConfigFactory>.GetConfig(_hintID);
            if (config == null)
                return;
            Building building = Player.Instance.City.GetFuncBuilding(config.Sid);
            HandleHint(config, args);
        }
        else if (cmd == "MainScene_PreHintBuilding_Complete")
        {
            // The wait is dropped on any reply, so a reply for another flow ends it without
            // running HandleHintComplete.
            this.UnRegistCmd(cmd);
            if ((int)args[0] == _flowID)
            {
                HandleHintComplete();
            }
        }
        else if (cmd == "MainScene_FoucsAreaComplete")
        {
            // Only replies with at least four arguments are checked; args[3] is compared with the
            // flow ID that Hint2 sent as its fifth argument.
            if (args.Length >= 4)
            {
                int flowNumber = (int)args[3];
                if (flowNumber == _flowID)
                {
                    completeCallback?.Invoke();
                    notOpenWindow = false;
                }
            }
            // Unregistered whether or not the reply matched, so a later focus reply needs a new
            // Hint2 call.
            this.UnRegistCmd("MainScene_FoucsAreaComplete");
        }
    }


    protected bool notOpenWindow = false;
    protected System.Action completeCallback;
    /// <summary>
    /// Focuses the scene on this building without showing the hint area; the callback runs only
    /// when the matching focus reply arrives, and notOpenWindow stays true until then.
    /// </summary>
    public virtual void ScrollToForce(System.Action completeCallback)
    {
        notOpenWindow = true;
        this.completeCallback = completeCallback;
        Hint2();
    }

    protected virtual void Hint2()
    {
        _flowID = ++flowNumber;
        this.RegistCmd("MainScene_FoucsAreaComplete", priority: CmdPriority.TutorialSys);
        BuildingFocusArgments focusArgments = GetComponent<BuildingFocusArgments>();
        CMDCenter.DispatchCmd("MainScene_FoucsArea", transform.position, focusArgments.SceneLT, focusArgments.SceneScale, _flowID);
    }

    public virtual void OpenWindow()
    {
    }

}

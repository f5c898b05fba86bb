/*
 * Main city screen that sits behind pop-up windows, shows resource icons and counts, and reacts to
 * window-close and Back-key commands registered in Start. Awake publishes the instance through a
 * static field that OnDestroy clears. Start launches pop-ups, music, network requests and a guide
 * check. OnEnable drains queued hint states, and CheckCityAward runs both on a delay and whenever
 * the last window closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MainScene : UIScene
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before the scene wakes and after
    /// it is destroyed.
    /// </summary>
    private static MainScene _instance;

    public static MainScene Instance
    {
        get { return _instance; }
    }

    [SerializeField]
    private RectTransform uiBuildingContainer;
    [SerializeField]
    protected RectTransform uiUiContainer;

    public RectTransform UIWoodIcon { get { return _uiWoodIcon; } }
    [SerializeField]
    protected RectTransform _uiWoodIcon;

    public Text UIWood { get { return _uiWood; } }
    [SerializeField]
    protected Text _uiWood;

    public RectTransform UIIronIcon { get { return _uiIronIcon; } }
    [SerializeField]
    protected RectTransform _uiIronIcon;

    public Text UIIron { get { return _uiIron; } }
    [SerializeField]
    protected Text _uiIron;

    public RectTransform UISilverIcon { get { return _uiSilverIcon; } }
    [SerializeField]
    protected RectTransform _uiSilverIcon;

    public Text UISilver { get { return _uiSilver; } }
    [SerializeField]
    protected Text _uiSilver;

    public RectTransform UIGoldIcon { get { return _uiGoldIcon; } }
    [SerializeField]
    protected RectTransform _uiGoldIcon;

    public Text UIGold { get { return _uiGold; } }
    [SerializeField]
    protected Text _uiGold;

    protected override void Awake()
    {
        base.Awake();
        _instance = this;
    }

    void Start()
    {
        this.RegistCmd("UI_CloseWindow");
        this.RegistCmd("Native_KeyDown_Back");
        // CheckCityAward's float parameter lets it serve as the DelayTime callback here and also
        // be called directly with no argument.
        DelayTime(0.5f, CheckCityAward);
        PopWindowManager.Instance.StartPop();
        if (Player.Instance.SetMgr.IsOpenMainMusic())
        {
            AudioManager.Instance.PlayMusic("Audio/bgm/MainMusic.mp3", 0.1f);
        }
        if (Player.Instance.ChapterBattleMgr.AwardIsNoOpen)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.ChapterHallWindow);
        }
        if (HintExtendManger.Instance.HaveGuide)
        {
            HintExtendManger.Instance.AgainHint();
        }
        new NetMapGetMiracleState().Exec();
        if (GamblingManager.Instance.IsStoreData())
        {
            new RqtGetGamblingInfo(true).Exec();
        }
        DelayTime(0.1f, (interval) => GuideTriggerControl.Instance.Testing());
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _instance = null;
    }

    protected void OnEnable()
    {
        //延迟处理弹窗，以便及时显示强制指导等信息
        this.Repeat(0, 1, HandleEnabled);
    }

    protected void OnDisable()
    {
    }

    /// <summary>
    /// Drains Player.Instance.ViewStates until Dequeue returns null. Only Hint states are turned
    /// into commands; states of any other type are dequeued and dropped.
    /// </summary>
    protected void HandleEnabled(int i)
    {
        var q = Player.Instance.ViewStates;
        var s = q.Dequeue();
        while (s != null)
        {
            switch (s.Type)
            {
                case ViewStates.Type.Hint:
                    var hs = (ViewStates.HintState)s;
                    var length = hs.HintArgs.Length;
                    // The hint sid goes in slot 0 and the hint arguments are shifted one place
                    // right, so two HintArgs give a three-element array: sid, arg0, arg1.
                    object[] args = new object[length + 1];
                    args[0] = hs.HintSid;
                    Array.Copy(hs.HintArgs, 0, args, 1, length);
                    CMDCenter.DispatchCmd("Hint_Start", args);
                    break;
            }
            s = q.Dequeue();
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "UI_CloseWindow")
        {
            // Award and guide checks run only once no window remains open, that is, when the
            // player is back on the bare city view.
            if (UIManager.Instance.GetWindowCount() == 0)
            {
                CheckCityAward();
                GuideTriggerControl.Instance.Testing();
            }
        }
        else if (cmd == "Native_KeyDown_Back")
        {
            // The quit prompt is offered only while the main scene is current and no window is
            // open, so Back inside a window is left to other handlers.
            if (UIManager.Instance.IsScene(SCENE_DEF.MainScene) && UIManager.Instance.GetWindowCount() == 0)
            {
                string promptName = "AppQuitTip";
                // When TryColose returns true, nothing new is built, so a second Back press does
                // not stack another quit prompt with the same name.
                if (!PromptPop.TryColose(promptName))
                {
                    PromtInfo promtInfo = new PromtInfo();
                    promtInfo.name = promptName;
                    promtInfo.text = Language.Trans("##MainScene_ExitAppTip");
                    promtInfo.buttonStatus = 3;
                    promtInfo.cancelBtnName = Language.Trans("##Public_CancelButton");
                    promtInfo.confirmBtnName = Language.Trans("##MainScene_ExitButtonCaption");
                    // Only an OK result quits the application; cancel or any other result leaves
                    // the prompt closed and the game running.
                    promtInfo.callback = (result) =>
                    {
                        if (result == PromptResult.OK)
                        {
                            Application.Quit();
                        }
                    };

                    PromptPop.Show(promtInfo);
                }
            }
        }
    }

    public override void SetVisible(bool value)
    {
        base.SetVisible(value);
        // After any visibility change, the PinchZoom on the building container is told to stop
        // moving.
        uiBuildingContainer.GetComponent<PinchZoom>().StopMove();
    }

    public void TimeLimitOnClick()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.TimeLimitWindow);
    }

    private void CheckCityAward(float interval = 0f)
    {
        // Nothing is requested until the forced guide is complete.
        if (!GuideTriggerControl.Instance.IsCompleteForceGuide())
        {
            return;
        }
        // An award request is sent only while the stored state value is below the current level of
        // the ShiZhengTing building.
        if (Player.Instance.MainState.GetState(121) < Player.Instance.City.GetFuncBuilding(BuildingType.ShiZhengTing).Level)
        {
            new RqtBuildAward().Exec();
        }
    }
}

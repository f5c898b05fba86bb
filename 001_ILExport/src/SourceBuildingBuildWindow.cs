/*
 * Window for choosing which source building to build at a given location number. Awake wires the
 * buttons, gives each of the three item slots its type and preselects one slot. Item clicks call
 * OnTrySelected, which moves the highlight and fills the name and description panel. The build
 * button checks the build queue and sends RqtBuildBuilding, and the network reply closes the
 * window. The enter and exit animations track every ViewStateTransition on the window and on
 * currentPanel, and they report completion only after all of them reach the target state.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using DG.Tweening;

public class SourceBuildingBuildWindow : UIWindow
{
    /// <summary>
    /// Taken from the first SetInitParams argument and sent with the build request.
    /// </summary>
    protected byte _locNumber = 0;
    public byte LocNumber
    {
        get
        {
            return _locNumber;
        }
    }

    [SerializeField]
    protected GameObject currentPanel;
    [SerializeField]
    protected SourceBuildingBuildItem _uiFaMuChang;
    [SerializeField]
    protected SourceBuildingBuildItem _uiTieKuangChang;
    [SerializeField]
    protected SourceBuildingBuildItem _uiZhuBiChang;

    protected SourceBuildingBuildItem _currentItem;

    [SerializeField]
    protected Text _uiCurrentBuildingName;
    [SerializeField]
    protected Text _uiCurrentBuildingDescribe;
    [SerializeField]
    protected UIButton _uiBuildButton;
    [SerializeField]
    protected Clickable uiHollowedArea;

    protected override void Awake()
    {
        base.Awake();

        backButton.onClick.AddListener(Close);
        _uiBuildButton.onClick.AddListener(OnClickBuildButton);
        uiHollowedArea.OnClick.AddListener(Onclick_HollowedArea);

        _allowPlayEnterAnimation = _allowPlayExitAnimation = true; // 由于自定义了动画，所以必须赋值为true

        _uiFaMuChang.Type = SourceBuildingType.FaMuChang;
        _uiFaMuChang.OnTrySlected += OnTrySelected;

        _uiTieKuangChang.Type = SourceBuildingType.TieKuangChang;
        _uiTieKuangChang.OnTrySlected += OnTrySelected;

        _uiZhuBiChang.Type = SourceBuildingType.ZhuBiChang;
        _uiZhuBiChang.OnTrySlected += OnTrySelected;

        // The counts for ids 14, 15 and 16 are compared, and the slot paired with the lowest count
        // is preselected. Ties go to the earlier slot: with counts 2, 1, 1 the minimum is 1, which
        // does not equal fac but equals iron, so _uiTieKuangChang is picked.
        City city = Player.Instance.City;
        int fac = city.GetSourceBuildingCount(14);
        int iron = city.GetSourceBuildingCount(15);
        int bambook = city.GetSourceBuildingCount(16);
        int count = Mathf.Min(fac, iron, bambook);

        if(count == fac)
        {
            OnTrySelected(_uiFaMuChang);
        }
        else if(count == iron)
        {
            OnTrySelected(_uiTieKuangChang);
        }
        else
        {
            OnTrySelected(_uiZhuBiChang);
        }
    }

    protected override void Start()
    {
        base.Start();

        // 界面打开的时候指引
        Player.Instance.GuideCensusManager.SendCensus(GuideCensusManager.ClickSpace);
    }
    /// <summary>
    /// 镂空区域点击
    /// </summary>
    protected void Onclick_HollowedArea()
    {
        Close();
    }

    /// <summary>
    /// Clears the highlight on the previous item, then highlights the new one; passing null only
    /// clears the highlight. The text fields change only if the config is a SourceBuilding.
    /// </summary>
    protected void OnTrySelected(SourceBuildingBuildItem item)
    {
        if (_currentItem != null)
        {
            _currentItem.Selected = false;
        }
        _currentItem = item;
        if (_currentItem != null)
        {
            _currentItem.Selected = true;
            var building = Core.BaseConfig<Building, BuildingFactory>.GetConfig((ushort)_currentItem.Type) as SourceBuilding;
            if(building != null)
            {
                _uiCurrentBuildingName.text = building.Name;
                _uiCurrentBuildingDescribe.text = building.Describe;
            }
        }
    }

    protected void OnClickBuildButton()
    {
        if (_currentItem != null)
        {
            var queueMgr = Player.Instance.City.buildInfoMgr;
            // A full queue blocks the build only when its MaxCount is 2; in other cases
            // CheckQueuedEnabled decides.
            if (queueMgr.IsFull() && queueMgr.MaxCount == 2)
            {
                TipsCoontrol.Show(Core.Language.Trans("##SourceBuildingBuild_QueueFull"), TipType.TWO);
                return;
            }

            if (queueMgr.CheckQueuedEnabled(Core.BaseConfig<Building, BuildingFactory>.CreateEntity((ushort)_currentItem.Type)))
            {
                // A new entity is created for the request, separate from the one passed to the
                // check, and it goes into the queue slot returned by GetFreeQueue.
                new RqtBuildBuilding(Core.BaseConfig<Building, BuildingFactory>.CreateEntity((ushort)_currentItem.Type),
                    _locNumber,
                    false,
                    Player.Instance.City.buildInfoMgr.GetFreeQueue()).Exec();
            }
        }
        else
        {
            TipsCoontrol.Show(Core.Language.Trans("##SourceBuildingBuild_NoneSelected"), TipType.TWO);
        }
    }

    public override void SetInitParams(params object[] args)
    {
        if(args.Length > 0)
        {
            // The argument must be a boxed byte, because unboxing any other type throws
            // InvalidCastException.
            _locNumber = (byte)args[0];
        }
    }

    public override void RealyClose()
    {
        base.RealyClose();

        // Sent only when the window is fully closed, after any exit animation has finished.
        CMDCenter.DispatchCmd("MainScene_BackFromBuildingWindow", this);
    }


    public override void InitAnimationState()
    {
        base.InitAnimationState();

        // Puts every transition into the Exited state at once, so that the enter animation plays
        // from the hidden pose.
        if (_allowPlayEnterAnimation)
        {
            // 初始化为常规窗口退出状态
            foreach (var tran in GetComponents<ViewStateTransition>())
            {
                tran.JumpTo(ViewStateTransition.ViewState.Exited);
            }

            if(currentPanel != null)
            {
                foreach (var tran in currentPanel.GetComponents<ViewStateTransition>())
                {
                    tran.JumpTo(ViewStateTransition.ViewState.Exited);
                }
            }
        }
    }

    public override void PlayEnterAnimation()
    {
        // Counts the transitions that were started; with none, completion is reported at once so
        // the window is not left waiting.
        int internalCount = 0;

        if (_allowPlayEnterAnimation) //整体动画
        {
            foreach (var tran in GetComponents<ViewStateTransition>())
            {
                internalCount++;
                // Each transition reports through _onEnterCompleted, which waits until all of them
                // have entered.
                tran.OnComplete += _onEnterCompleted;
                tran.TranTo(ViewStateTransition.ViewState.Entered);
            }

            if (currentPanel != null)
            {
                foreach (var tran in currentPanel.GetComponents<ViewStateTransition>())
                {
                    internalCount++;
                    tran.OnComplete += _onEnterCompleted;
                    tran.TranTo(ViewStateTransition.ViewState.Entered);
                }
            }
        }

        if(internalCount == 0)
        {
            OnEnterCompleted();
        }
    }

    public override void PlayExitAnimation()
    {
        int internalCount = 0;

        if (_allowPlayExitAnimation)
        {
            foreach (var tran in GetComponents<ViewStateTransition>())
            {
                internalCount++;
                tran.OnComplete += _onExitCompleted;
                tran.TranTo(ViewStateTransition.ViewState.Exited);
            }

            if (currentPanel != null)
            {
                foreach (var tran in currentPanel.GetComponents<ViewStateTransition>())
                {
                    internalCount++;
                    tran.OnComplete += _onExitCompleted;
                    tran.TranTo(ViewStateTransition.ViewState.Exited);
                }
            }
        }

        if (internalCount == 0) OnExitCompleted();
    }
    
    /// <summary>
    /// Runs as each transition finishes and returns while any transition on the window or on
    /// currentPanel has not yet reached Entered. Only the last one to finish reaches
    /// OnEnterCompleted.
    /// </summary>
    protected void _onEnterCompleted(ViewStateTransition transition, ViewStateTransition.ViewState state)
    {
        foreach (var tran in GetComponents<ViewStateTransition>())
        {
            if (tran.State != ViewStateTransition.ViewState.Entered) return;
        }
        if (currentPanel != null)
        {
            foreach (var tran in currentPanel.GetComponents<ViewStateTransition>())
            {
                if (tran.State != ViewStateTransition.ViewState.Entered) return;
            }
        }

        OnEnterCompleted();
    }


    /// <summary>
    /// Works like _onEnterCompleted but waits for every transition to reach Exited.
    /// </summary>
    protected void _onExitCompleted(ViewStateTransition transition, ViewStateTransition.ViewState state)
    {
        foreach (var tran in GetComponents<ViewStateTransition>())
        {
            if (tran.State != ViewStateTransition.ViewState.Exited) return;
        }

        if (currentPanel != null)
        {
            foreach (var tran in currentPanel.GetComponents<ViewStateTransition>())
            {
                if (tran.State != ViewStateTransition.ViewState.Exited) return;
            }
        }

        OnExitCompleted();
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        // Any RqtBuildBuilding response closes the window; the response content is not checked.
        if(requester is RqtBuildBuilding)
        {
            Close();
        }
    }
}

/*
 * Hospital building spot that keeps its treatment visuals in step with the player's hospital
 * manager. Eight hospital and treatment commands, state updates and build-free bubble updates all
 * lead to UpdateTreatmentState. That method sets the appearance's treating or wounded flag,
 * creates or destroys a treating info bar, and then picks which bar is visible. A click that
 * passes OpenVerify asks the scene to pre-open the building. When the focus-complete command names
 * this building type, the hospital window opens on the bed page, and returning from that window
 * asks the scene to restore the building view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;
public class HospitalBuildingLocation : UpgradableFunctionBuildingLocation
{
    protected TreatingInfoBar _uiTreatingInfoBar;
    public const HospitalWindow.PageIndex DefaultPage = HospitalWindow.PageIndex.Bed;
    protected override void Awake()
    {
        base.Awake();

        this.RegistCmd("Hospital_ReceiveMessages");
        this.RegistCmd("Terat_Begin");
        this.RegistCmd("Treat_Complete");
        this.RegistCmd("Treat_ImmediateComplete");
        this.RegistCmd("Tent_ReceiveMessages");
        this.RegistCmd("Tent_Complete");
        this.RegistCmd("FreeTreat_Begin");
        this.RegistCmd("FreeTreat_Complete");
    }
    protected override void UpdateState()
    {
        base.UpdateState();
        UpdateTreatmentState();
    }
    protected override void UpdateBuildFreeBubble(BuildingBuildInfo buildInfo)
    {
        base.UpdateBuildFreeBubble(buildInfo);
        UpdateTreatmentState();
    }

    protected void UpdateTreatmentState()
    {
        HospitalManager hosMgr = Player.Instance.HospitalMgr;
        if (hosMgr.HasTreat())
        {
            (_uiBuildingAppearance as HospitalBuildingAppearance).IsTreating = true;
            CreateTreatingInfoBar();
        }
        else
        {
            (_uiBuildingAppearance as HospitalBuildingAppearance).IsTreating = false;
            DestroyTreatingInfoBar();
            // The wounded flag is refreshed only when no treatment is running; it is true when at
            // least one soldier needs treatment.
            UpdateWoundedSoldierBubbleState();
        }
        UpdateProgressBars();
    }
    protected void UpdateWoundedSoldierBubbleState()
    {
        HospitalManager hosMgr = Player.Instance.HospitalMgr;
        List<Soldier> list = hosMgr.GetAllNeedTreat();
        (_uiBuildingAppearance as HospitalBuildingAppearance).IsWounded = list.Count > 0;
    }


    protected void CreateTreatingInfoBar()
    {
        if (_uiTreatingInfoBar == null)
        {
            GameObject prefab = ResourceManager.Instance.GetAsset<GameObject>("TreatingInfoBar");

            GameObject go = GameObject.Instantiate(prefab, transform, false);
            _uiTreatingInfoBar = go.GetComponent<TreatingInfoBar>();
            // The info bar uses the same anchored position as the progress bar, so the two overlap
            // and UpdateProgressBars shows one at a time.
            _uiTreatingInfoBar.GetComponent<RectTransform>().anchoredPosition = _pregressBarAnchoredPosition;
        }
    }
    protected void DestroyTreatingInfoBar()
    {

        if (_uiTreatingInfoBar != null)
        {
            GameObject.Destroy(_uiTreatingInfoBar.gameObject);
            _uiTreatingInfoBar = null;
        }
    }


    /// <summary>
    /// Chooses between the build progress bar and the treating bar. When there is neither a build
    /// nor a treatment, no branch runs and visibility stays as it was.
    /// </summary>
    protected void UpdateProgressBars()
    {
        Player player = Player.Instance;
        Building building = player.City.GetFuncBuilding(_type);
        BuildingBuildInfo buildInfo = player.City.BuildInfosMgr.GetByBuildingId(building.Id);
        bool hasTreat = player.HospitalMgr.HasTreat();
        // With both an active build and a treatment, the two bars alternate in three-unit slices
        // of server time, and HandleTimer calls keep the swap going. For example, ServerUTC 1003
        // gives 1003 % 6 = 1, which shows the build bar, while 1005 gives 5, which shows the
        // treating bar.
        if (buildInfo != null && hasTreat == true)
        {
            if (ServerDateSync.Instance.ServerUTC % 6 < 3)
            {
                _uiBuildProgressBar?.gameObject.SetActive(true);
                _uiTreatingInfoBar?.gameObject.SetActive(false);
            }
            else
            {
                _uiBuildProgressBar?.gameObject.SetActive(false);
                _uiTreatingInfoBar?.gameObject.SetActive(true);
            }
        }
        else if (buildInfo != null)
        {
            _uiBuildProgressBar?.gameObject.SetActive(true);
            _uiTreatingInfoBar?.gameObject.SetActive(false);
        }
        else if (hasTreat == true)
        {
            _uiBuildProgressBar?.gameObject.SetActive(false);
            _uiTreatingInfoBar?.gameObject.SetActive(true);
        }
    }
    protected override void HandleBuildComplate(BuildingBuildInfo buildInfo)
    {
        base.HandleBuildComplate(buildInfo);
        UpdateProgressBars();
    }
    protected override void HandleTimer()
    {
        base.HandleTimer();
        UpdateProgressBars();
    }
    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        // All eight registered commands are handled the same way: a full refresh from the hospital
        // manager.
        if (cmd == "Hospital_ReceiveMessages" ||
            cmd == "Terat_Begin" ||
            cmd == "Treat_Complete" ||
            cmd == "Treat_ImmediateComplete" ||
            cmd == "Tent_ReceiveMessages" ||
            cmd == "Tent_Complete" ||
            cmd == "FreeTreat_Begin" ||
            cmd == "FreeTreat_Complete")
        {
            UpdateTreatmentState();
        }
    }
    public override void OpenWindow()
    {
        OpenWindow(DefaultPage);
    }
    public void OpenWindow(HospitalWindow.PageIndex page)
    {
        // The hint-focus command is sent before the window is shown. The focus mask is requested
        // afterward, using the negated focus offset.
        CMDCenter.DispatchCmd("MainScene_HintFoucsBuilding");
        UIManager.Instance.ShowWindow(WINDOW_DEF.HospitalWindow, (int)page);
        var args = GetComponent<BuildingFocusArgments>();
        CMDCenter.DispatchCmd("MainScene_FoucsBuilding", new BuildingFoucsMask.FoucsArgment(
            transform, args.Size, -args.Offset, WINDOW_DEF.HospitalWindow));
    }
    public override void OnClick()
    {
        Debug.LogFormat("建筑被点击：{0}", _type.ToString());

        var hintComponent = GetComponent<HintEmlent>();
        hintComponent?.CloseHint();

        if (OpenVerify())
        {
            var args = GetComponent<BuildingFocusArgments>();
            // The window does not open here. It opens when MainScene_PreOpenBuilding_Complete
            // comes back with this building type, through HandleBuildingFoucsComplete.
            CMDCenter.DispatchCmd("MainScene_PreOpenBuilding", new BuildingOpenArgment(
                _type, 0, transform.position, args.Size, args.Offset));
        }
    }
    protected override void HandleBackFromBuildingWindow(UIWindow window)
    {
        // Only a return from the hospital window restores the view; returns from other windows are
        // ignored.
        if (window.Key.Sid == (int)WINDOW_DEF.HospitalWindow)
        {
            BuildingFocusArgments args = GetComponent<BuildingFocusArgments>();
            CMDCenter.DispatchCmd("MainScene_RecoverBuildingState", _type, 0, transform.position, args.SceneLT, args.SceneScale, 0.001f, 1f);
        }
    }

    protected override void HandleBuildingFoucsComplete(BuildingType buildingType, byte locNumber)
    {
        // The location number is not checked, so any completion for this building type opens the
        // window.
        if (buildingType == _type)
        {
            OpenWindow();
        }
    }
}

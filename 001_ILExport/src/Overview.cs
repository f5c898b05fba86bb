/*
 * Builds and toggles a single overview panel listing items grouped by view type. Awake stores the
 * instance, wires the pop button to ShowView, subscribes to a close command and the native back
 * key, and creates one title row plus a fixed count of item rows for each type. ShowView is a
 * toggle driven by the ViewStateTransition state. HandleComplete hides the content only after the
 * exit transition ends.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Overview : CmdComponent
{
    public static Overview Instance { get; private set; }

    [SerializeField]
    private Core.UIButton popBtn;
    [SerializeField]
    private RectTransform content;
    [SerializeField]
    private NoDrawingRayCast mask;
    [SerializeField]
    private RectTransform m_itemPanel;
    /// <summary>
    /// Number of OverviewItem rows created under each type's title row; for example, March gets a
    /// title followed by items with indices 0 to 3.
    /// </summary>
    private Dictionary<ViewType, int> itemDict = new Dictionary<ViewType, int>
    {
        { ViewType.Building, 2 },
        { ViewType.Recruit, 3 },
        { ViewType.Technology, 2 },
        { ViewType.March, 4 },
        { ViewType.Task, 3 },
        { ViewType.Supply, 1 },
    };
    public bool IsShow { get; private set; }
    public bool Moving { get; private set; }
    protected override void Awake()
    {
        Instance = this;
        popBtn.onClick.AddListener(ShowView);
        this.RegistCmd("UI_Close_OverView", false, CmdPriority.MEDIUM);
        this.RegistCmd("Native_KeyDown_Back", false, CmdPriority.MEDIUM);
        InitView();
        // Lets HandleComplete deactivate the content once the exit transition has finished.
        GetComponent<ViewStateTransition>().OnComplete += HandleComplete;
    }
    void InitView()
    {
        foreach (KeyValuePair<ViewType,int>  kv in itemDict)
        {
            OvervoewTitleItem.Create(m_itemPanel, kv.Key);
            for (int i = 0; i < kv.Value; i++)
            {
                OverviewItem.Create(kv.Key,m_itemPanel, i);
            }
        }
    }

    protected void HandleComplete(ViewStateTransition view, ViewStateTransition.ViewState state)
    {
        // Reads the state from the view, so the content stays active for the whole exit transition
        // and is hidden only when it reports Exited.
        if (view.State == ViewStateTransition.ViewState.Exited)
        {
            content.gameObject.SetActive(false);
        }
    }

    protected void UpdateMask()
    {
        // Copies the stage's position and size onto the mask so that it covers the same area as
        // UIManager's stage.
        RectTransform maskRect = mask.transform as RectTransform;
        RectTransform stage = UIManager.Instance.Stage as RectTransform;
        maskRect.position = stage.position;
        maskRect.sizeDelta = stage.sizeDelta;
    }


    public void ShowView()
    {
        ViewStateTransition stateTransition = GetComponent<ViewStateTransition>();
        // Entering counts as shown, so pressing during the enter transition starts closing the
        // panel.
        if (stateTransition.State == ViewStateTransition.ViewState.Entered || stateTransition.State == ViewStateTransition.ViewState.Entering)
        {
            stateTransition.TranTo(ViewStateTransition.ViewState.Exited);
            mask.gameObject.SetActive(false);
            foreach (OverviewItem item in content.GetComponentsInChildren<OverviewItem>())
            {
                item.DisActive();
            }
        }
        else
        {
            // Must come before the child search, because GetComponentsInChildren without
            // includeInactive skips objects that are inactive.
            content.gameObject.SetActive(true);
            UpdateMask();
            foreach (OverviewItem item in content.GetComponentsInChildren<OverviewItem>())
            {
                item.Active();
            }
            mask.gameObject.SetActive(true);
            stateTransition.TranTo(ViewStateTransition.ViewState.Entered);
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        // The back key closes this panel only when no window is on top and CustomRoot has no
        // children.
        if(cmd == "UI_Close_OverView" || (cmd == "Native_KeyDown_Back" && UIManager.Instance.GetTopWindow() == null&&UIManager.Instance.CustomRoot.childCount == 0))
        {
            ViewStateTransition stateTransition = GetComponent<ViewStateTransition>();
            // Needed because ShowView toggles; without this check, a close command would open a
            // hidden panel.
            if (stateTransition.State == ViewStateTransition.ViewState.Entered || stateTransition.State == ViewStateTransition.ViewState.Entering)
            {
               ShowView();
            }
        }
    }
}

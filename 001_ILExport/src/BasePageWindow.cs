/*
 * Base for tabbed windows. A Buttongroup picks a tab index, and the subclass's InitCreatePage
 * builds each tab's page once; the page is cached in panels and only the current one stays active.
 * SetInitParams or ReShow choose the tab, and Start applies it. Enter and exit animations run on
 * every ViewStateTransition of the window and of the current page together. OnEnterCompleted or
 * OnExitCompleted is called once all of them have finished, or at once when none ran.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BasePageWindow : UIWindow
{
    [SerializeField]
    protected Buttongroup btngroup;
    /// <summary>
    /// Tab selected in Start; SetInitParams must run before Start for a chosen opening tab to
    /// apply, and ButtonGroupHandler keeps it in step afterwards.
    /// </summary>
    protected int currentIndex = 0;

    /// <summary>
    /// 标签页对应的Asset组合
    /// </summary>
    protected Dictionary<int, GameObject> panels = new Dictionary<int , GameObject>() ;
    /// <summary>
    /// Page of the selected tab, or null when InitCreatePage returned none; the animation methods
    /// also drive its transitions.
    /// </summary>
    protected GameObject currentPanel;

    protected override void Awake()
    {
        base.Awake();
        // Serialized references are used when assigned; otherwise they are found by child path
        // under this window.
        titleText = titleText ?? transform.Find("NormalWindowTitlePanel/TextTitle").GetComponent<Text>();
        backButton = backButton ?? transform.Find("NormalWindowTitlePanel/ButtonBack").GetComponent<Button>();
        btngroup = btngroup ?? transform.Find("ButtonGroup").GetComponent<Buttongroup>();
        // Subscribed in Awake, before Start selects the first tab.
        btngroup.listener += ButtonGroupHandler;
        backButton.onClick.AddListener(Close);

       
    }
    protected override void Start()
    {
        btngroup.SetSelectBtn(currentIndex);
        base.Start();

    }

    public override void SetInitParams(params object[] args)
    {
        // With no arguments, the existing currentIndex (0 by default) is kept.
        if (args.Length == 0) return;
        currentIndex = (int)args[0];

    }
    public override void ReShow(params object[] args)
    {
        base.ReShow(args);
        if (args.Length == 0) return;
        btngroup.SetSelectBtn((int)args[0]);
    }

    protected virtual void ButtonGroupHandler(RadioButton btn)
    {
        currentIndex = btn.Index;

        if (currentPanel)
        {
            currentPanel.SetActive(false);
        }

        GameObject panel;

        // Pages are created on first visit. A null result is not cached, so no page shows for that
        // tab and InitCreatePage is called again the next time the tab is chosen.
        if (!panels.TryGetValue(btn.Index, out panel))
        {
            panel = InitCreatePage(btn.Index);

            if (panel != null)
            {
                panels.Add(btn.Index, panel);
            }
        }

        currentPanel = panel;

        if (currentPanel)
        {
            currentPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Subclasses must override this, because the base throws on any tab selection.
    /// </summary>
    protected virtual GameObject InitCreatePage(int index)
    {
        throw new System.Exception("function InitCreatePage need override!!");
    }

    public override void InitAnimationState()
    {
        base.InitAnimationState();
        // Snaps every transition to Exited so the enter animation starts from the hidden state;
        // nothing is reset when enter animations are disabled.
        if (_allowPlayEnterAnimation)
        {
            var animation = GetComponents<ViewStateTransition>();
            foreach (var a in animation)
            {
                a.JumpTo(ViewStateTransition.ViewState.Exited);
            }

            if (currentPanel != null)
            {
                var panelAnimation = currentPanel.GetComponents<ViewStateTransition>();
                foreach (var a in panelAnimation)
                {
                    a.JumpTo(ViewStateTransition.ViewState.Exited);
                }
            }
        }
    }
    public override void PlayEnterAnimation()
    {
        // Counts the transitions started. For example, one on the window and two on the page give
        // 3, and OnEnterCompleted follows only when the last of the 3 reports Entered.
        var animationCount = 0 ;
        if (_allowPlayEnterAnimation)
        {
            var animation = GetComponents<ViewStateTransition>();
            foreach (var a in animation)
            {
                animationCount++;
                a.OnComplete += _onEnterCompleted;
                a.TranTo(ViewStateTransition.ViewState.Entered);
            }

            if (currentPanel != null)
            {
                var panelAnimation = currentPanel.GetComponents<ViewStateTransition>();
                foreach (var a in panelAnimation)
                {
                    animationCount++;
                    a.OnComplete += _onEnterCompleted;
                    a.TranTo(ViewStateTransition.ViewState.Entered);
                }
            }
        }
        // No transition started (animations disabled or no components), so completion is reported
        // at once.
        if (animationCount == 0)
        {
            OnEnterCompleted();
        }
    }
    public override void PlayExitAnimation()
    {
        var animationCount = 0;
        if (_allowPlayExitAnimation)
        {
            var animation = GetComponents<ViewStateTransition>();
            foreach (var a in animation)
            {
                animationCount++;
                a.OnComplete += _onExitCompleted;
                a.TranTo(ViewStateTransition.ViewState.Exited);
            }

            if (currentPanel != null)
            {
                var panelAnimation = currentPanel.GetComponents<ViewStateTransition>();
                foreach (var a in panelAnimation)
                {
                    animationCount++;
                    a.OnComplete += _onExitCompleted;
                    a.TranTo(ViewStateTransition.ViewState.Exited);
                }
            }
        }
        if (animationCount == 0)
        {
            OnExitCompleted();
        }
    }

    protected void _onEnterCompleted(ViewStateTransition transition,ViewStateTransition.ViewState state)
    {
        // Runs as each transition finishes and returns early while any transition on the window or
        // current page is not yet Entered, so only the final one calls OnEnterCompleted.
        var animation = GetComponents<ViewStateTransition>();
        foreach (var a in animation)
        {
            if (a.State != ViewStateTransition.ViewState.Entered) return;
        }

        if (currentPanel != null)
        {
            var panelAnimation = currentPanel.GetComponents<ViewStateTransition>();
            foreach (var a in panelAnimation)
            {
                if (a.State != ViewStateTransition.ViewState.Entered) return;
            }
        }

        OnEnterCompleted();

    }

    protected void _onExitCompleted(ViewStateTransition transition, ViewStateTransition.ViewState state)
    {
        // Same check as _onEnterCompleted, waiting for every transition to reach Exited.
        var animation = GetComponents<ViewStateTransition>();
        foreach (var a in animation)
        {
            if (a.State != ViewStateTransition.ViewState.Exited) return;
        }

        if (currentPanel != null)
        {
            var panelAnimation = currentPanel.GetComponents<ViewStateTransition>();
            foreach (var a in panelAnimation)
            {
                if (a.State != ViewStateTransition.ViewState.Exited) return;
            }
        }
        OnExitCompleted();
    }

}

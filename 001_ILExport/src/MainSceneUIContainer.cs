/*
 * Hides and shows the main scene UI through every ViewStateTransition on this object. Focusing a
 * building exits them. Returning from a building window, or closing the last open window,
 * activates the object and enters them. The object is deactivated only once every transition is in
 * the Exited state when a completion is reported.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MainSceneUIContainer : CmdComponent
{
	[SerializeField]
	protected HomeBuildingsLabelLayer _uiLabelsLayer = null;

	protected ViewStateTransition[] transitions = null;

	protected override void Awake()
	{
		base.Awake();
		this.RegistCmd("MainScene_HintFoucsBuilding");
		this.RegistCmd("MainScene_BackFromBuildingWindow");
		this.RegistCmd("UI_CloseWindow");
		transitions = this.GetComponents<ViewStateTransition>();
		foreach (var pair in transitions) 
		{
			pair.OnComplete += OnTransitionComplete;
		}

	}

	protected void OnTransitionComplete(ViewStateTransition transition, ViewStateTransition.ViewState state)
	{
		// Any transition not yet Exited returns early, so the last one to finish triggers the
		// deactivation.
		foreach (var pair in transitions)
		{
			if (pair.State != ViewStateTransition.ViewState.Exited)
				return;
		}
		this.gameObject.SetActive(false);
	}

	protected void EnterAnimation()
	{
		this.gameObject.SetActive(true);
		foreach (var pair in transitions) 
		{
			pair.TranTo(ViewStateTransition.ViewState.Entered);
		}		
	}

	protected void ExitAnimation()
	{
		foreach (var pair in transitions) 
		{
			pair.TranTo(ViewStateTransition.ViewState.Exited);
		}
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		if (cmd == "MainScene_PreOpenBuilding")
		{
			ExitAnimation();
		}
		else if (cmd == "UI_CloseWindow")
		{
			if (UIManager.Instance.GetWindowCount() == 0)
				EnterAnimation();
		}
		else if (cmd == "MainScene_BackFromBuildingWindow")
		{
			EnterAnimation();
		}
		else if (cmd == "MainScene_HintFoucsBuilding")
		{
			ExitAnimation();
		}
	}
}

/*
 * Renders one row of a chapter-mission loop list. SetLoopItemData takes a ChapterMissionUIPackage,
 * and UpdateDisplay shows either a taller description layout or a normal row with status text and
 * an expand toggle. The toggle flips IsExpend on that package and reports the new state through
 * Listener, so the owning list can add or remove a detail row. The go button closes every window
 * and then starts the mission.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using System;

public class ChapterMissionItem : MonoBehaviour,ILoopIItem
{
	[SerializeField]
	protected UIText missionNameTxt;
	[SerializeField]
	protected UIText statusTxt;
	[SerializeField]
	protected UIButton expendButton;
	[SerializeField]
	protected UIImage noExpendImage;
	[SerializeField]
	protected UIImage expendImage;
	[SerializeField]
	protected UIText descTxt;
	[SerializeField]
	protected GameObject normalLayout = null;
	[SerializeField]
	protected GameObject expendLayout = null;
	
	private ChapterMissionUIPackage missionData;
	private Action<ChapterMissionUIPackage,bool> listener;

	public Action<ChapterMissionUIPackage,bool> Listener 
	{ 
		get { return listener;}
		set 
		{
			// Removing before adding means a handler assigned again on every list change is
			// subscribed only once.
			this.listener -= value;
			this.listener +=value;
		}
	}

	private void UpdateDisplay()
	{
		if(missionData.IsDesc)
		{
			// Description rows are 110 high and normal rows 86, both 627 wide, so the loop list
			// can lay out mixed row heights.
			GetMyRectTransform().sizeDelta = new Vector2(627,110);
			normalLayout.SetActive(false);
			expendLayout.SetActive(true);
			descTxt.text = missionData.Mission.Name;
		}
		else
		{
			GetMyRectTransform().sizeDelta = new Vector2(627,86);
			normalLayout.SetActive(true);
			expendLayout.SetActive(false);
			missionNameTxt.text = missionData.Mission.Name;
			noExpendImage.enabled = !missionData.IsExpend;
			// Exactly one of the two arrow images is visible, each derived from the other.
			expendImage.enabled = !noExpendImage.enabled;
			
			if(missionData.IsComplete)
			{
				statusTxt.color = new Color32(178,176,176,255);
				statusTxt.text = Language.Trans("##1580");
				// A completed mission's row cannot be expanded.
				expendButton.enabled = false;
				expendButton.SetGray(true);
			}
			else
			{
				statusTxt.color = ColorCC.BUTTON_GREEN;
				statusTxt.text = Language.Trans("##1581");
				expendButton.enabled = true;
				expendButton.SetGray(false);
			}
		}
	}

	public void GoToButtonClick()
	{
		ChapterMission mission = missionData.Mission;
		UIManager.Instance.CloseAllWindows();
		mission.Goto();
	}
	
	public void ExpendButtonClick()
	{
		// The flag lives on the package, so a row later rebound to the same package redraws in the
		// same state.
		missionData.IsExpend = !missionData.IsExpend;
		noExpendImage.enabled = !missionData.IsExpend;
		expendImage.enabled = !noExpendImage.enabled;
		if(listener != null)
			listener(missionData,missionData.IsExpend);
	}

	public RectTransform GetMyRectTransform()
	{
		return this.transform as RectTransform;
	}

	public void SetLoopItemData(System.Object data)
	{
		missionData = data as ChapterMissionUIPackage;
		UpdateDisplay();
	}
}

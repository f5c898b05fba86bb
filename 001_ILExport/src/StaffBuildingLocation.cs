/*
 * Runs the staff building. A click that passes OpenVerify starts a pre-open focus, and focus
 * completion for this building type opens the staff window on the daily page. A reward bubble is
 * shown while the daily manager reports a staff reward, refreshed on Start and on each
 * Staff_BoxOpened command.
 */
using Core;
using UnityEngine;

public class StaffBuildingLocation : UpgradableFunctionBuildingLocation
{
	public	const	StaffWindow.PageIndex		DefaultPage						=		StaffWindow.PageIndex.Daily;

	[SerializeField]	protected	string		uiStaffRewardBubbleURL	=		"UPrefabs/Window/StaffDepartment/StaffRwardBubble.prefab";
	protected	StaffRewardBubble	uiStaffRewardBubble;

	protected override void Start()
	{
		base.Start();
		this.RegistCmd(CMDDef.Staff_BoxOpened); ;
		UpdateBubbleState();
	}

	protected	void	UpdateBubbleState()
	{
		Debug.LogFormat("是否有奖励可以领取：{0}", Player.Instance.DailyManager.isHaveStaffReward());
		// The bubble is created once while a reward exists and destroyed once it does not. The
		// null checks keep repeated updates from duplicating or double-destroying it.
		if (Player.Instance.DailyManager.isHaveStaffReward())
		{
			if (uiStaffRewardBubble == null)
			{

				uiStaffRewardBubble = GameObject.Instantiate(ResourceManager.Instance.LoadSync<GameObject>(uiStaffRewardBubbleURL).GetComponent<StaffRewardBubble>(), transform, false);
				uiStaffRewardBubble.GetComponent<RectTransform>().anchoredPosition = _bubbleAnchoredPosition;
			}
		}
		else
		{
			if (uiStaffRewardBubble != null)
			{
				GameObject.Destroy(uiStaffRewardBubble.gameObject);
				uiStaffRewardBubble = null;
			}
		}
	}

	public override void OpenWindow()
	{
		OpenWindow(DefaultPage);
	}

	/// <summary>
	/// 打开窗口
	/// </summary>
	public void OpenWindow(StaffWindow.PageIndex page)
    {
        // This check runs before any focus command is sent, so a refused transport open leaves the
        // scene untouched and only shows the tip.
        if (page == StaffWindow.PageIndex.Transport && Player.Instance.LegionMgr.Self == null)
        {
            // 打开运输队，如果军团为空，则提示要先加入军团
            TipsCoontrol.Show(Core.Language.Trans("##14104"), 24);
            return;
        }
        CMDCenter.DispatchCmd(CMDDef.MainScene_HintFoucsBuilding);
        UIManager.Instance.ShowWindow(WINDOW_DEF.StaffWindow, (int)page);
        BuildingFocusArgments focus = GetComponent<BuildingFocusArgments>();
        // Offset is negated here, unlike the pre-open command in OnClick.
        CMDCenter.DispatchCmd(CMDDef.MainScene_FoucsBuilding, new BuildingFoucsMask.FoucsArgment(transform, focus.Size, -focus.Offset, WINDOW_DEF.StaffWindow));
	}

	public override void OnClick()
	{
		Debug.LogFormat("建筑被点击：{0}", _type.ToString());
		GetComponent<HintEmlent>()?.CloseHint();
        if (OpenVerify(true))
        {
            BuildingFocusArgments focus = GetComponent<BuildingFocusArgments>();
            CMDCenter.DispatchCmd(CMDDef.MainScene_PreOpenBuilding, new BuildingOpenArgment(_type, 0, this.transform.position, focus.Size, focus.Offset, 0.0005f, 0.25f));
        }
	}

	protected override void HandleBackFromBuildingWindow(UIWindow window)
	{
		// Only the staff window's closing restores this building's scene state.
		if (window.Key.Sid == (ushort)WINDOW_DEF.StaffWindow)
		{
			BuildingFocusArgments focus = GetComponent<BuildingFocusArgments>();
			CMDCenter.DispatchCmd(CMDDef.MainScene_RecoverBuildingState, _type, 0, this.transform.position, focus.SceneLT,
				focus.SceneScale, 0.001f, 1f);
		}
	}

	protected override void HandleBuildingFoucsComplete(BuildingType buildingType, byte locNumber)
	{
		// Events for other building types are ignored.
		if (buildingType != _type) return;
		OpenWindow();
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		if (cmd == CMDDef.Staff_BoxOpened)
		{
			UpdateBubbleState();
		}
	}


}

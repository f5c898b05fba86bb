/*
 * Drives the legion button's red dot from three counts: pending join applications, military award
 * items and introduction notices. While the player is in a legion it requests the award list and,
 * with the right permission, the apply list. Commands and the apply list response then set the
 * counts, and UpdatePoint shows the dot when their sum is above zero. Clicking leads to the legion
 * windows, or to the legion list when the player is outside a legion.
 */
using Core;
using UnityEngine;


public class LegionMenu : BaseMenu
{
	[SerializeField]
	private RedPointTip redTip = null;

	/// <summary>
	/// Each count is replaced, not added to, whenever a command or response delivers a new value.
	/// </summary>
	private int applylCount = 0;
	private int awardCount = 0;
	private int introductionCount = 0;
	
	protected override void Awake()
	{
		base.Awake();
        GetApplyData();

        this.RegistCmd(CMDDef.Legion_Joined_Legion);
		this.RegistCmd(CMDDef.Legion_OutLegion);
		this.RegistCmd(CMDDef.Legion_ApplyJoin);							//申请加入公会
		this.RegistCmd(CMDDef.Legion_ModifyIntroductionNotice);			//公会介绍
		this.RegistCmd(CMDDef.Legion_MilitaryRewardApply);
		this.RegistCmd(CMDDef.Pay_Complete);
		this.RegistCmd(CMDDef.Legion_RemoveApply);                        //处理申请
		this.RegistCmd(CMDDef.Legion_RemoveMilitaryReward);              //会长处理军衔

	}

	void Start()
	{
		var self = Player.Instance.LegionMgr.Self;
		if (self != null)
		{
			// Recent wars are requested only when the legion's NotRqtWarMsg flag is set.
			if (self.NotRqtWarMsg)
			{
                new RqtGetLegionRecentWar().Exec();
            }
		}
	}

	void GetApplyData()
	{
        var self = Player.Instance.LegionMgr.Self;
        if (self != null)
        {
            // Bit test on the post's permission mask: the apply list is requested only when the
            // ProcessingApplication bit is set, while every member requests the award list.
            if ((self.SelfMemberInfo.Post.Jurisdiction&(long)LegionJurisdiction.Value.ProcessingApplication) > 0)
            {
                new RqtGetLegionApplyList().Exec();
            }
            new RqtGetLegionMilitaryAward().Exec();
        }
    }
    //更新小红点显示
    void UpdateRedUI()
	{
		var count = applylCount + awardCount + introductionCount;
		Debug.LogFormat("allCount is:{0}, legion applyCount is:{1},legion awardCount is:{2},legion introductionCount is:{3}", count, applylCount, awardCount, introductionCount);
		redTip.Count = count;
	}
    //更新小红点显示
    public void UpdatePoint()
    {
        var count = applylCount + awardCount + introductionCount;
        Debug.LogFormat("allCount is:{0}, legion applyCount is:{1},legion awardCount is:{2},legion introductionCount is:{3}", count, applylCount, awardCount, introductionCount);
        // Example: 2 applications, 1 award and 0 notices give 3, so the dot is shown.
        bool show = count > 0;
        var redPoint = RedPointEx.Get(gameObject, new Vector3(1, 0.5f, -5), new Vector3(1, 0.5f, -5));
        redPoint.EnablePoint = show;
    }

    public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		if (cmd == CMDDef.Legion_Joined_Legion)
		{
			GetApplyData();
		}
		else if (cmd == CMDDef.Legion_OutLegion)
		{
			// Leaving the legion clears all three counts so the dot hides.
			applylCount = 0;
			awardCount = 0;
			introductionCount = 0;
			UpdatePoint();
		}
		else if (cmd == CMDDef.Legion_ApplyJoin)
		{
            // A new application only triggers a fresh list request; the count is set when the
            // response reaches HandlerNetWorkCmd.
            new RqtGetLegionApplyList().Exec();

        }
        else if (cmd == CMDDef.Legion_ModifyIntroductionNotice)
        {
            if (args != null)
            {
                introductionCount = (int)args[0];
            }
            UpdatePoint();
        }
        else if(cmd == CMDDef.Legion_RemoveApply)//处理申请
        {
            if (args != null)
            {
                int count = (int)args[0];
                applylCount = count;
            }
            UpdatePoint();
        }
        else if(cmd == CMDDef.Pay_Complete)
        {
            LegionSelf self = Player.Instance.LegionMgr.Self;
            if (self != null)
            {
                // After a payment the award list is requested again, and only while in a legion.
                new RqtGetLegionMilitaryAward().Exec();
            }
        }
        else if (cmd == CMDDef.Legion_MilitaryRewardApply)
        {
            if (args != null)
            {
                awardCount = (int)args[0];
            }
            UpdatePoint();
        }
        else if (cmd == CMDDef.Legion_RemoveMilitaryReward)
        {
            if (args != null)
            {
                awardCount = (int)args[0];
            }
            UpdatePoint();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, Core.INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        if (requester is RqtGetLegionApplyList)
        {
            LegionSelf self = Player.Instance.LegionMgr.Self;          
            // Without the permission bit the apply count keeps its previous value, but the dot is
            // still refreshed.
            if ((self.SelfMemberInfo.Post.Jurisdiction&(long)LegionJurisdiction.Value.ProcessingApplication) > 0)
            {
                int count = self.ApplyList.Count;
                this.applylCount = count;
            }
            UpdatePoint();
        }
    }

    public override void ChooseMenu(int page, params object[] args)
    {
        // Outside a legion, every page leads to the legion list with the first-join prompt.
        if (Player.Instance.LegionMgr.Self == null)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.LegionListWindow, LegionListWindow.PageIndex.LegionList);
            LegionFirstJionPrompt.Show();
        }
        else
        {
            // Inside a legion, page 0 opens the legion window, page 1 the tech window for this
            // legion, and page 2 moves the map to the hall; other pages do nothing.
            if (page == 0)
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.LegionWindow);
            }
            else if (page == 1)
            {
                UIManager.Instance.ShowWindow(WINDOW_DEF.LegionTechMainWindow, Player.Instance.LegionMgr.Self);
            }
            else if (page == 2)
            {

                LegionSelf self = Player.Instance.LegionMgr.Self;
                MapManager.Instance.EnterMap(self.HallX, self.HallY, false);
            }
        }
    }
}

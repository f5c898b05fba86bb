/*
 * Shows the legion time help button only while the player is in a legion and the help count is
 * above zero. Joining a legion or a help application sends a list request. The response to that
 * request, or a removal, redraws the button and its red dot. Choosing any page but -1 sends a
 * help-all request, whose response redraws again. Hints are blocked with a tip when there is no
 * legion or no help to give.
 */
using UnityEngine;
using Core;

public class MainSceneHelpButton : BaseMenu
{
	[SerializeField]
	private RedPointTip redTip = null;
	protected override void Awake()
	{
		base.Awake();
		this.RegistCmd("Legion_Joined_Legion");
		this.RegistCmd("Legion_ApplyTimeHelp");
		this.RegistCmd("Legion_RemoveTimeHelpApply");
		// Outside a legion the button is hidden and no request is sent.
		this.gameObject.SetActive(Player.Instance.LegionMgr.Self != null);
		if (Player.Instance.LegionMgr.Self != null)
		{
			(new RqtGetLegionTimeHelpList()).Exec();
		}
	}

	protected override void HandleHint(HintConfig config, params object[] args)
	{
		if (Player.Instance.LegionMgr.Self == null)
		{
			TipsCoontrol.Show(Language.Trans("##14114"), 24);
		}
		else
		{
			if (Player.Instance.LegionMgr.Self.GetTimeHelpCount() > 0)
				base.HandleHint(config, args);
			else
				TipsCoontrol.Show(Language.Trans("##14289"), 24);
		}
	}

	public override void HandlerCmd(string cmd, params object[] args)
	{
		base.HandlerCmd(cmd, args);
		if (cmd == "Legion_Joined_Legion")
		{
			(new RqtGetLegionTimeHelpList()).Exec();
		} 
		else if (cmd == "Legion_ApplyTimeHelp")
		{
			(new RqtGetLegionTimeHelpList()).Exec();
		} 
		else if (cmd == "Legion_RemoveTimeHelpApply")
		{
			UpdatePoint();
		}
	}

	private void UpdateCount()
	{
		int count = Player.Instance.LegionMgr.Self.GetTimeHelpCount();
		redTip.Count = count;
		Debug.LogFormat("=====================legion timeHelp count is :{0}", count);
		this.gameObject.SetActive(count > 0);
	}
	private void UpdatePoint()
	{
		int count = Player.Instance.LegionMgr.Self.GetTimeHelpCount();
		bool poitn = count>0;
		this.gameObject.SetActive(poitn);
		RedPointEx.Get(this.gameObject, new Vector3(1,0.5f,-10), new Vector3(1,0.5f,-10)).EnablePoint = poitn;
	}

	public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
	{
		if (requester is RqtGetLegionTimeHelpList)
		{
			UpdatePoint();
		}
		else if(requester is RqtDoTimeHelpAll)
		{
			UpdatePoint();
		}
	}

	public override void ChooseMenu(int page, params object[] args)
	{
		if (page != -1)
		{
			(new RqtDoTimeHelpAll()).Exec();
		}
	}
}

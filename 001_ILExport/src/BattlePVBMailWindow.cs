/*
 * Shows the mail list of one MailUnit in a looping scroll list, with a message when the list is
 * empty. SetInitParams must supply the unit before Start runs. Start registers three commands and
 * then either asks the server for NPC mails, when the unit has new mail or a max ID of zero, or
 * draws the cached list at once. The first Mail_UnitInit command rebuilds the whole list, and
 * later ones append only mails flagged IsNewAdd. A finished delete request also rebuilds the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core;
using ExpType = System.UInt32;

public class BattlePVBMailWindow : UIWindow
{
	[SerializeField]
	protected LoopListController m_scrollView;
	[SerializeField]
	protected UIText m_noMessageTxt;

	MailUnit mailUnit = null;
	bool isInit = false;

	protected override void Start ()
	{
		base.Start ();
		this.RegistCmd("Mail_UnitInit");
		this.RegistCmd("Mail_UnitNewStatusUpdate");
        this.RegistCmd("PlayerLogin");
        // mailUnit is read here without a check, so SetInitParams must have stored a MailUnit
        // before Start.
        titleText.text = mailUnit.Title;
		if (mailUnit.AnyNew || mailUnit.GetMaxID() == 0)
			{
			new RqtGetNPCMails(mailUnit).Exec();
			}
		else
			{
			UpdateDisplay();
			}
	}

	void UpdateDisplay()
	{
		List<BaseMail> dataList = mailUnit.GetMails();
		if (dataList.Count == 0)
			{
			m_noMessageTxt.text = Language.Trans("##1262");
			m_scrollView.SetDatas(null);
			}
		else
			{
			this.m_noMessageTxt.text = "";
			// IsNewAdd is cleared after a full redraw so that a later Mail_UnitInit does not
			// append the same mails a second time.
			for (int i = 0; i < dataList.Count; i++)
				{ dataList[i].IsNewAdd = false; }
			m_scrollView.SetDatas(dataList);
			}

		// From here on, Mail_UnitInit appends new mails instead of rebuilding the whole list.
		isInit = true;
	}

	public void DeleteButtonClick()
	{
		if (!mailUnit.IsEmpty())
			{
			PromtInfo info = new PromtInfo();
			info.text = Language.Trans("##1298", mailUnit.Title);
			// GetMails() runs only once OK is chosen, so the delete request carries the list as it
			// stands at confirmation time.
			info.callback = (result) =>
				{
				if (result == PromptResult.OK)
					{ new RqtDeleteMails(mailUnit.Type, mailUnit.ID, mailUnit.GetMails()).Exec(); }
				};
			PromptPop.Show (info);
			}
	}

	public override void SetInitParams (params object[] args)
	{
		base.SetInitParams (args);
		mailUnit = args [0] as MailUnit;
	}

	public override void HandlerCmd (string cmd, params object[] args)
	{
		base.HandlerCmd (cmd, args);
		if (cmd == "Mail_UnitInit")
			{
			if (!isInit)
				{ UpdateDisplay(); }
			else
				{
				List<BaseMail> dataList = mailUnit.GetMails ();
				for (int i = 0; i < dataList.Count; i++) {
					if (dataList [i].IsNewAdd) {
						this.m_scrollView.AppendDatas (dataList [i], true, true);
						dataList [i].IsNewAdd = false;
					}
				}
				}
			return;
			}
        else if (cmd == "Mail_UnitNewStatusUpdate")
        {
            // Units are matched by ID, so a status change on any other unit is ignored.
            if ((args[0] as MailUnit).ID == this.mailUnit.ID)
            {
                new RqtGetNPCMails (mailUnit).Exec();
            }
        }
        else
        if (cmd == "PlayerLogin")
            {
            this.Close();
            }
			
	}

	public override void HandlerNetWorkCmd (MyNetRequester requester, INetResponse response)
	{
		base.HandlerNetWorkCmd (requester, response);
		if (requester is RqtDeleteMails)
			{
			UpdateDisplay ();
			}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		ResourceManager.Instance.UnloadFile(Key.path);
	}
}

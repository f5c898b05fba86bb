/*
 * Lists the mails of one MailUnit in a looping scroll view and shows a fallback text when there
 * are none. The unit comes from SetInitParams before Start. Start fetches NPC mails from the
 * server if the unit reports new mail or has no max ID yet; otherwise it draws the cached list
 * directly. The first Mail_UnitInit redraws everything, and later ones add only entries flagged
 * IsNewAdd. Mail_UnitNewStatusUpdate for this unit's ID refetches, and PlayerLogin closes the
 * window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core;

public class BattlePVEMailWindow : UIWindow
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
		// Start depends on SetInitParams having already set mailUnit.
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
			// Resetting IsNewAdd here keeps the append path in HandlerCmd from adding these
			// entries again.
			for (int i = 0; i < dataList.Count; i++)
				{ dataList[i].IsNewAdd = false; }
			m_scrollView.SetDatas(dataList);
			}

		// Switches later Mail_UnitInit handling from a full redraw to appending.
		isInit = true;
	}

	public void DeleteButtonClick()
	{
		if (!mailUnit.IsEmpty())
			{
			PromtInfo info = new PromtInfo();
			info.text = Language.Trans("##1298", mailUnit.Title);
			// The mail list is taken when OK is pressed, not when the prompt opens.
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
		// Only delete requests cause a redraw here, because fetch results arrive through the
		// Mail_UnitInit command.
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

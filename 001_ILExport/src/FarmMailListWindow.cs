/*
 * Shows the mails of one FarmMailUnit in a scrolling list, fetching them from the server when the
 * unit has new mails or none loaded yet. SetInitParams must supply the unit before Start, which
 * reads its title. Later updates arrive as commands. Mail_UnitInit either draws the full list or
 * appends only newly added mails, a new-status update for this unit triggers a refetch, and
 * PlayerLogin closes the window.
 */
using UnityEngine;
using Core;

public class FarmMailListWindow : UIWindow
{

    [SerializeField] protected LoopListController m_scrollView;
    [SerializeField] protected UIText m_noMessageTxt;

    private FarmMailUnit mailUnit;
    //还没有收到协议的时候，做该标识
    private bool isInit = false;

    protected override void Start()
    {
        base.Start();
        this.RegistCmd("Mail_UnitInit", false);
        this.RegistCmd("Mail_UnitNewStatusUpdate", false);
        this.RegistCmd("PlayerLogin", false);
        
        titleText.text = mailUnit.Title;
        // A maximum ID of 0 is treated as nothing loaded, so the list is requested even when there
        // are no new mails.
        if (mailUnit.AnyNew || mailUnit.GetMaxID() == 0)
        {
            new RqtMails(mailUnit).Exec();
        }
        else
        {
            UpdateDisplay();
        }

    }

    private void UpdateDisplay()
    {

        var mails = mailUnit.GetMails();
        if (mails.Count == 0)
        {
            m_noMessageTxt.text = Language.Trans("##1262");
            m_scrollView.SetDatas(null);
        }
        else
        {
            m_noMessageTxt.text = "";
            for (int i = 0; i < mails.Count; i++)
            {
                // Clearing IsNewAdd on every shown mail keeps a later Mail_UnitInit from appending
                // them a second time.
                mails[i].IsNewAdd = false;
            }
            m_scrollView.SetDatas(mails);
        }
        isInit = true;
    }

    public void DeleteButtonClick()
    {
        if (!mailUnit.IsEmpty())
        {
            PromtInfo info = new PromtInfo();
            info.text = Language.Trans("##1298", mailUnit.Title);
            // GetMails runs when the prompt is confirmed, so the delete request lists the mails
            // held at that moment.
            info.callback = (result) =>
            {
                if (result == PromptResult.OK)
                {
                    new RqtDeleteMails(mailUnit.Type, mailUnit.ID, mailUnit.GetMails()).Exec();
                }
            };

            PromptPop.Show(info);
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        mailUnit = args[0] as FarmMailUnit;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd== "Mail_UnitInit")
        {
            // Before the first draw there is no list to append to, so the whole list is drawn.
            if (!isInit)
            {
                UpdateDisplay();
            }
            else
            {
                var mails = mailUnit.GetMails();
                for (int i = 0; i < mails.Count; i++)
                {
                    if (mails[i].IsNewAdd)
                    {
                        m_scrollView.AppendDatas(mails[i]);
                        mails[i].IsNewAdd = false;
                    }
                }
            }
        }
        else if(cmd == "Mail_UnitNewStatusUpdate")
        {
            if((args[0] as MailUnit).ID == mailUnit.ID)
            {
                new RqtMails(mailUnit).Exec();
            }
        }else if(cmd == "PlayerLogin")
        {
            //登出之后，关闭。
            Close();
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        if(requester is RqtDeleteMails)
        {
            UpdateDisplay();
        }
    }
}

/*
 * Shows the mail list of one battle mail unit in a looping scroll list, with a default panel and a
 * multi-select panel for batch delete. On start it either requests the mails from the server or
 * shows the cached ones. Server replies come back as commands (Mail_UnitInit, Mail_Delete,
 * Mail_UnitNewStatusUpdate) or as network responses, and each one updates the list in place.
 * Per-mail flags on BaseMail (IsNewAdd, IsSelect, Readed) are shared between this window and its
 * list items.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
public class BattleMailListWindow : UIWindow
{
    [SerializeField] protected LoopListController m_scrollView;
    [SerializeField] protected UIText m_noMessageTxt;
    [SerializeField] protected UIButton m_readAllBtn;

    [SerializeField] protected GameObject m_defaultPanel;
    [SerializeField] protected GameObject m_richPanel;
    /// <summary>
    /// True while the multi-select panel is open; every visible item's select button follows this
    /// value.
    /// </summary>
    bool isInSelect;
    /// <summary>
    /// Flips on each Select All click, so the same button alternately selects and clears every
    /// mail.
    /// </summary>
    bool isAllSelect;
    BattleMailUnit mailUnit;
    /// <summary>
    /// Set after the first full display; later Mail_UnitInit commands then append only the new
    /// mails instead of rebuilding.
    /// </summary>
    bool isInit = false;
    /// <summary>
    /// SetInitParams must have set mailUnit before Start runs, because the title and the fetch
    /// decision read it here.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        this.RegistCmd("Mail_UnitInit", false, CmdPriority.High);
        this.RegistCmd("Mail_UnitNewStatusUpdate", false, CmdPriority.High);
        this.RegistCmd("Mail_Delete", false, CmdPriority.High);
        this.RegistCmd("PlayerLogin", false, CmdPriority.High);
        titleText.text = mailUnit.Title;
        // A fetch is needed when the unit reports new mail or its highest ID is 0; otherwise the
        // cached mails are shown without a request.
        if (mailUnit.AnyNew||mailUnit.GetMaxID()==0)
        {
            new RqtMails(mailUnit).Exec();
        }
        else
        {
            UpdateDisplay();
        }
    }
    /// <summary>
    /// Rebuilds the whole list from mailUnit and keeps the scroll position.
    /// </summary>
    void UpdateDisplay()
    {
        if (mailUnit.IsEmpty())
        {
            m_noMessageTxt.text = Language.Trans("##1262");
            m_readAllBtn.gameObject.SetActive(false);
            // Passing null clears the list view when the unit has no mails.
            m_scrollView.SetDatas(null);
        }
        else
        {
            m_noMessageTxt.text = "";
            List<BaseMail> temp = mailUnit.GetMails();
           // Clears IsNewAdd and IsSelect on every mail, so the incremental append in HandlerCmd
           // only picks up mails flagged after this rebuild.
           for (int i = 0; i < temp.Count; i++)
            {
                temp[i].IsNewAdd = temp[i].IsSelect = false;
            }
            // The offset is read before SetDatas and restored after it, so a refresh does not jump
            // back to the top.
            float offset = m_scrollView.GetCurrentItemsOffset();
            m_scrollView.SetDatas(temp, m_scrollView.DataIndex);
            m_scrollView.SetContentOffset(offset);
            m_readAllBtn.gameObject.SetActive(mailUnit.AnyNew);
            UpdateItemSelectDisplay();
        }

        isInit = true;

    }
    /// <summary>
    /// Only the item components the scroll view currently holds are updated.
    /// </summary>
    void UpdateItemSelectDisplay()
    {
        List<BattleMailItem> items = m_scrollView.GetItemComponent<BattleMailItem>();
        for (int i = 0; i < items.Count; i++)
        {
            items[i].ShowSelectButton(isInSelect);
        }
    }

    /// <summary>
    /// Collects only unread mails and sends one batch read request; nothing is sent when all are
    /// read.
    /// </summary>
    public void ReadAllButtonClick()
    {
        List<BaseMail> temp = mailUnit.GetMails();
        List<BaseMail> unreadMails = new List<BaseMail>();
        for (int i = 0; i < temp.Count; i++)
        {
            if (!temp[i].Readed)
            {
                unreadMails.Add(temp[i]);
            }
        }
        if (unreadMails.Count > 0)
        {
            new RqtReadMails(mailUnit.Type,mailUnit.ID,unreadMails).Exec();
        }
    }
    public void EnterRichPanelButtonClick()
    {
        isInSelect = true;
        // Resets the toggle so the first Select All click after entering selects every mail.
        isAllSelect = false;

        m_defaultPanel.SetActive(!isInSelect);
        m_richPanel.SetActive(isInSelect);

        UpdateItemSelectDisplay();
    }
    public void BackButtonClick()
    {
        isInSelect = false;
        m_defaultPanel.SetActive(!isInSelect);
        m_richPanel.SetActive(isInSelect);

        UpdateItemSelectDisplay();
    }
    public void SelectAllButtonClick()
    {
        isAllSelect = !isAllSelect;

        List<BaseMail> temp = mailUnit.GetMails();
        for (int i = 0; i < temp.Count; i++)
        {
            temp[i].IsSelect = isAllSelect;
        }

        List<BattleMailItem> items = m_scrollView.GetItemComponent<BattleMailItem>();
        for (int i = 0; i < items.Count; i++)
        {
            items[i].UpdateToggleButtonStataus();
        }
    }

    /// <summary>
    /// Sends one delete request for all mails whose IsSelect flag is set. The list itself changes
    /// only when the Mail_Delete command arrives.
    /// </summary>
    public void DeleteButtonClick()
    {
        List<BaseMail> temp = mailUnit.GetMails();
        List<BaseMail> selectMails = new List<BaseMail>();
        for (int i = 0; i < temp.Count; i++)
        {
            if(temp[i].IsSelect)
                selectMails.Add(temp[i]);
        }
        if (selectMails.Count > 0)
        {
            new RqtDeleteMails(mailUnit.Type,mailUnit.ID, selectMails).Exec();
        }

    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        // Gives null if args[0] is not a BattleMailUnit.
        mailUnit = args[0] as BattleMailUnit;
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        // After a read response each item refreshes its read state, and Read All stays visible
        // only while the unit still has new mail.
        if (requester is RqtReadMails)
        {
            List<BattleMailItem> items = m_scrollView.GetItemComponent<BattleMailItem>();
            for (int i = 0; i < items.Count; i++)
            {
                items[i].UpdateReadStatus();
            }

            m_readAllBtn.gameObject.SetActive(mailUnit.AnyNew);
        }
    }
    public override void HandlerCmd( string cmd,  params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if(cmd== "Mail_UnitInit")
        {
            // The first Mail_UnitInit does the full display. Later ones append each mail still
            // flagged IsNewAdd and clear the flag so it is not appended twice.
            if (isInit == false)
            {
                UpdateDisplay();
            }
            else
            {
                List<BaseMail> temp = mailUnit.GetMails();
                for (int i = 0; i < temp.Count; i++)
                {
                    if (temp[i].IsNewAdd)
                    {
                        m_scrollView.AppendDatas(temp[i],true);
                        temp[i].IsNewAdd = false;
                    }
                }
            }
        }
        else if(cmd== "Mail_Delete")
        {
            List<BaseMail> mList = (args[0] as List<BaseMail>);
            // Small deletions are removed item by item. For example, 3 deleted mails means 3
            // RemoveData calls. A batch of 5 or more rebuilds the whole list through
            // UpdateDisplay.
            if (mList.Count<5)
            {
                for (int i = 0; i < mList.Count; i++)
                {
                    m_scrollView.RemoveData(mList[i]);
                }
                UpdateItemSelectDisplay();
                if(mailUnit.IsEmpty())
                {
                    m_noMessageTxt.text = Language.Trans("##1262");
                }
            }
            else
            {
                UpdateDisplay();
            }
        }
        else if(cmd== "Mail_UnitNewStatusUpdate")
        {
            // Refetches only when the status update is for the unit this window shows.
            if((args[0] as MailUnit).ID==mailUnit.ID)
            {
                new RqtMails(mailUnit).Exec();
            }
        }
        else if(cmd== "PlayerLogin")
        {
            Close();
        }
        
     
    }
}

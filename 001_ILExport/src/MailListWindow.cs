/*
 * Shows the mails of one mail unit in a scrolling loop list and lets the user collect awards or
 * select and delete mails. The unit comes from args[0] in SetInitParams, which must run before
 * Start, because Start and every handler read it. Start registers four commands, then either
 * requests mails from the server or draws the cached list at once. After that, command handlers
 * keep the list in step with the unit: they append new mails, remove deleted ones, re-request on a
 * status update and close on login. Network replies refresh each item's read and award state and
 * the award button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class MailListWindow : UIWindow
{
    [SerializeField]
    protected LoopListController m_scrollView;
    [SerializeField]
    protected UIText m_noMessageTxt;
    [SerializeField]
    protected UIButton m_awardButton;
    [SerializeField]
    protected GameObject m_defaultPanel;
    [SerializeField]
    protected GameObject m_richPanel;

    /// <summary>
    /// Set only by SetInitParams; null if args[0] is not a MailUnit.
    /// </summary>
    MailUnit mailUnit;

    /// <summary>
    /// Select mode flag; each visible item gets it through ShowSelectButton.
    /// </summary>
    bool isInSelect = false;
    /// <summary>
    /// Current Select All state; it is reset to false each time select mode is entered.
    /// </summary>
    bool isAllSelect = false;
    /// <summary>
    /// False until the first UpdateDisplay; Mail_UnitInit uses it to choose between a full draw and
    /// appending new mails.
    /// </summary>
    bool isInit = false;

    protected override void Start()
    {
        base.Start();

        //在windows中方式重复注册 这些消息
        this.RegistCmd(CMDDef.Mail_UnitInit);
        this.RegistCmd(CMDDef.Mail_UnitNewStatusUpdate);
        this.RegistCmd(CMDDef.Mail_Delete);
        this.RegistCmd(CMDDef.PlayerLogin);

        //请求数据
        titleText.text = mailUnit.Title;

        // When the unit reports new mail or its max ID is 0, the list is not drawn here; it is
        // drawn when Mail_UnitInit arrives while isInit is still false.
        if (mailUnit.AnyNew || mailUnit.GetMaxID() == 0)
        {
            new RqtMails(mailUnit).Exec();
        }
        else
        {
            UpdateDisplay();
        }
    }

    void UpdateDisplay()
    {
        //无邮件
        if (mailUnit.IsEmpty())
        {
            m_noMessageTxt.text = Language.Trans("##1262"/*暂无邮件*/);

            // Null data with index -1 empties the list.
            m_scrollView.SetDatas(null, -1);
        }
        else
        {
            m_noMessageTxt.text = "";

            List<BaseMail> mails = mailUnit.GetMails();

            for (int i = 0; i < mails.Count; i++)
            {
                // Clearing IsNewAdd stops a later Mail_UnitInit from appending these mails a
                // second time; clearing IsSelect means a rebuild drops any selection.
                mails[i].IsNewAdd = mails[i].IsSelect = false;
            }

            // The offset is read before SetDatas and restored after it, so a rebuild keeps the
            // scroll position; DataIndex is passed back so the current index carries over.
            float offset = m_scrollView.GetCurrentItemsOffset();

            m_scrollView.SetDatas<BaseMail>(mails, m_scrollView.DataIndex);

            m_scrollView.SetContentOffset(offset);

            // Items built by SetDatas need the current select mode reapplied.
            UpdateItemSelectDisplay();
        }

        EnableAwardButton();
        isInit = true;
    }

    void EnableAwardButton()
    {
        // The button is visible only while the unit reports AnyNew.
        m_awardButton.gameObject.SetActive(mailUnit.AnyNew);
    }

    void UpdateItemSelectDisplay()
    {
        List<MailItem> items = m_scrollView.GetItemComponent<MailItem>();
        for (int i = 0; i < items.Count; i++)
        {
            items[i].ShowSelectButton(isInSelect);
        }
    }

    public void AwardAndReadButtonClick()
    {
        List<BaseMail> mails = mailUnit.GetMails();

        List<AwardMail> sendList = new List<AwardMail>();

        for (int i = 0; i < mails.Count; i++)
        {
            // Unread mails are taken without the cast being evaluated; read mails are taken only
            // when NoDrawed is true. Example: unread → sent, read and undrawn → sent, read and
            // drawn → skipped.
            if (!mails[i].Readed || ((mails[i] as AwardMail).NoDrawed))
            {
                sendList.Add(mails[i] as AwardMail);
            }
        }

        // No request is made when nothing qualifies.
        if (sendList.Count > 0)
        {
            new RqtGetMailsAward(mailUnit.ID, sendList).Exec();
        }
    }

    public void EnterRichPanelButtonClick()
    {
        // Resetting isAllSelect makes the first Select All press select everything.
        isInSelect = true;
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
        // Presses alternate: the first selects all mails, the next clears them. The flags are
        // written to the mail models, and visible items then re-read their toggles from them.
        isAllSelect = !isAllSelect;

        List<BaseMail> mails = mailUnit.GetMails();
        for (int i = 0; i < mails.Count; i++)
        {
            mails[i].IsSelect = isAllSelect;
        }

        List<MailItem> items = m_scrollView.GetItemComponent<MailItem>();
        for (int i = 0; i < items.Count; i++)
        {
            items[i].UpdateToggleButtonStataus();
        }
    }

    public void DeleteButtonClick()
    {
        List<BaseMail> mails = mailUnit.GetMails();

        List<BaseMail> sendList = new List<BaseMail>();

        for (int i = 0; i < mails.Count; i++)
        {
            // IsSelect is set by Select All or by the items themselves.
            if (mails[i].IsSelect)
            {
                sendList.Add(mails[i]);
            }
        }

        if (sendList.Count > 0)
        {
            // Items leave the list only in the Mail_Delete handler, not here.
            new RqtDeleteMails(mailUnit.Type, mailUnit.ID, sendList).Exec();
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        mailUnit = args[0] as MailUnit;
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        // After awards are collected, each visible item refreshes its read and award status, and
        // the button is re-evaluated.
        if (requester is RqtGetMailsAward)
        {
            List<MailItem> items = m_scrollView.GetItemComponent<MailItem>();
            for (int i = 0; i < items.Count; i++)
            {
                items[i].UpdateReadStatus();

                //领取奖励状态
                items[i].UpdateAwardStatus();
            }

            EnableAwardButton();
        }
        else if (requester is RqtMailInfo)
        {
            EnableAwardButton();
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == CMDDef.Mail_UnitInit)
        {
            // The first init draws everything. Later inits append only mails flagged IsNewAdd and
            // clear the flag, so a repeated command adds nothing twice.
            if (isInit == false)
            {
                UpdateDisplay();
            }
            else
            {
                List<BaseMail> add = mailUnit.GetMails();
                for (int j = 0; j < add.Count; j++)
                {
                    if (add[j].IsNewAdd)
                    {
                        m_scrollView.AppendDatas(add[j], true, true);
                        add[j].IsNewAdd = false;
                    }
                }
            }
        }
        else if (cmd == CMDDef.Mail_Delete)
        {
            // args[0] carries the deleted mails.
            List<BaseMail> delList = args[0] as List<BaseMail>;

            //全刷新
            if (delList.Count >= 5)
            {
                UpdateDisplay();
            }
            else//移除
            {
                // Fewer than 5 deletions, e.g. 3, take three RemoveData calls; 5 or more rebuild
                // the list instead.
                for (int i = 0; i < delList.Count; i++)
                {
                    m_scrollView.RemoveData(delList[i]);
                }

                UpdateItemSelectDisplay();

                // Only the empty text is set here; the list was already emptied by the removals.
                if (mailUnit.IsEmpty())
                {
                    m_noMessageTxt.text = Language.Trans("##1262"/*暂无邮件*/);
                }
            }
        }
        else if ( cmd == CMDDef.Mail_UnitNewStatusUpdate)
        {
            MailUnit unit = args[0] as MailUnit;

            // Status updates for other units are ignored; the match is by ID.
            if (unit.ID == mailUnit.ID)
            {
                new RqtMails(mailUnit).Exec();
            }
        }
        else if (cmd == CMDDef.PlayerLogin)
        {
            Close();
        }
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;
using Core;

public class MailWindow : UIWindow
{
    [SerializeField]
    private UnityEngine.UI.ScrollRect m_scrollView = null;

    List<MailUnitItem> m_items;

    protected override void Start()
    {
        // Registered before base.Start so the unread-count command is subscribed before any
        // request is sent.
        this.RegistCmd(CMDDef.Mail_UnreadCountUpdate);
        base.Start();

        // The System group's init status decides whether counts must be fetched first; the
        // list is only built once they arrive with code 0.
        if (Player.Instance.MailMgr.GetMailGroup(MailType.System).InitStatus == false)
        {
            new RqtGetAllUnreadCount().Exec();
        }
        else
        {
            UpdateDisplay();
        }
    }

    void UpdateDisplay()
    {
        List<MailUnit> units = Player.Instance.MailMgr.GetAllData();

        // Only items created here get unread-count updates; a Mail_UnreadCountUpdate before the
        // first build would hit a null list.
        m_items = new List<MailUnitItem>(units.Count);

        //普通分组 出现顺序倒排
        for (int i = units.Count - 1; i >= 0; i--)
        {
            if (units[i].showgroup == 0)
            {
                MailUnitItem item = MailUnitItem.Create(units[i]);
                item.transform.SetParent(m_scrollView.content, false);
                item.transform.SetAsFirstSibling();

                m_items.Add(item);
            }
        }

        //特殊分组
        for (int i = 0; i < units.Count; i++)
        {
            if (units[i].showgroup == 1)
            {
                MailUnitItem item = MailUnitItem.Create(units[i]);
                item.transform.SetParent(m_scrollView.content, false);
                item.transform.SetAsLastSibling();

                m_items.Add(item);
            }
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if (requester is RqtGetAllUnreadCount)
        { 
            if (requester.Code == 0)
            {
                UpdateDisplay();
            }
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if(cmd == CMDDef.Mail_UnreadCountUpdate)
        {
            // Unread counts are refreshed on the existing items rather than by rebuilding the
            // list.
            for (int i = 0; i < m_items.Count; i++)
            {
                m_items[i].UpdateDisplay();
            }
        }
    }
}

/*
 * Lists the units of the player's social mail group in a loop list and supports select mode,
 * Select All and deleting the selected units. Start registers three commands and turns on timed
 * social updates, which OnDestroy turns off. It then draws the cached units, or on first open
 * requests the group and draws them when RqtMailGroup returns. Handlers remove deleted units (or
 * rebuild when 5 or more are deleted), append a single added unit, and rebuild on login. Selection
 * flags live on the MailUnit models, and visible items re-read them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core;

public class SocialMailListWindow : UIWindow
{
    [SerializeField]
    protected LoopListController m_scrollView;
    [SerializeField]
    protected UIText m_noMessageTxt;
    [SerializeField]
    protected GameObject m_defaultPanel;
    [SerializeField]
    protected GameObject m_richPanel;

    /// <summary>
    /// Select mode flag; each visible item gets it through ShowSelectButton.
    /// </summary>
    bool isInSelect = false;
    bool isAllSelect = false;
    bool isInit = false;

    protected override void Start()
    {
        base.Start();

        //在windows中方式重复注册 这些消息
        this.RegistCmd(CMDDef.Mail_GroupAdd);
        this.RegistCmd(CMDDef.Mail_UnitDelete);
        this.RegistCmd(CMDDef.PlayerLogin);

        //开启定时更新
        MailActiveUtils.Instance.ActiveSocial();

        // ActiveSocial, just above, is paired with DisableSocial in OnDestroy.
        MailGrounp mailGroup = Player.Instance.MailMgr.GetMailGroup(MailType.Social);

        // The title comes from the MailUnit config entry with ID 1, not from the group.
        titleText.text = BaseConfig<MailUnit,MailUnitFactory>.GetConfig(1).Title;

        // With the group already initialised, new units are checked for before drawing from the
        // cached data.
        if (mailGroup.InitStatus)
        {
            mailGroup.CheckHadNewUnit();

            UpdateDisplay();
        }
        else//第一次开启
        {
            // Nothing is drawn here; HandlerNetWorkCmd calls UpdateDisplay when the RqtMailGroup
            // response arrives.
            new RqtMailGroup(mailGroup.Type).Exec();
        }
    }

    void UpdateDisplay()
    {
        List<MailUnit> units = Player.Instance.MailMgr.GetMailGroup(MailType.Social).GetAllUnits();

        for (int i = 0; i < units.Count; i++)
        {
            // Selection is cleared on every rebuild, before the empty check.
            units[i].IsSelect = false;
        }

        //无邮件
        if (units.Count == 0)
        {
            m_noMessageTxt.text = Language.Trans("##1262"/*暂无邮件*/);

            m_scrollView.SetDatas(null, -1);
        }
        else
        {
            m_noMessageTxt.text = "";

            // The offset is read before SetDatas and restored after it, so a rebuild keeps the
            // scroll position.
            float offset = m_scrollView.GetCurrentItemsOffset();

            m_scrollView.SetDatas(units, m_scrollView.DataIndex);

            m_scrollView.SetContentOffset(offset);

            UpdateItemSelectDisplay();
        }

        isInit = true;
    }

    void UpdateItemSelectDisplay()
    {
        List<MailSocialUnitItem> items = m_scrollView.GetItemComponent<MailSocialUnitItem>();
        for (int i = 0; i < items.Count; i++)
        {
            items[i].ShowSelectButton(isInSelect);
        }
    }

    #region

    public void EnterRichPanelButtonClick()
    {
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
        // Presses alternate between selecting all units and clearing them.
        isAllSelect = !isAllSelect;

        List<MailUnit> units = Player.Instance.MailMgr.GetMailGroup(MailType.Social).GetAllUnits();

        for (int i = 0; i < units.Count; i++)
        {
            units[i].IsSelect = isAllSelect;
        }

        List<MailSocialUnitItem> items = m_scrollView.GetItemComponent<MailSocialUnitItem>();
        for (int i = 0; i < items.Count; i++)
        {
            items[i].UpdateToggleButtonStataus();
        }
    }

    public void DeleteButtonClick()
    {
        List<MailUnit> units = Player.Instance.MailMgr.GetMailGroup(MailType.Social).GetAllUnits(); ;

        List<MailUnit> sendList = new List<MailUnit>();

        for (int i = 0; i < units.Count; i++)
        {
            if (units[i].IsSelect)
            {
                sendList.Add(units[i]);
            }
        }

        if (sendList.Count > 0)
        {
            // Units leave the list only when Mail_UnitDelete arrives.
            new RqtDeleteMailUnits(sendList).Exec();
        }
    }
    #endregion


    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        if (requester is RqtMailGroup)
        {
            UpdateDisplay();
        }
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == CMDDef.Mail_UnitDelete)
        {
            // Here the deleted units are in args[1], not args[0].
            List<MailUnit> delList = args[1] as List<MailUnit>;

            //全刷新
            if (delList.Count >= 5)
            {
                UpdateDisplay();
            }
            else//移除
            {
                // Fewer than 5 deletions, e.g. 2, are removed one by one; 5 or more rebuild the
                // list.
                for (int i = 0; i < delList.Count; i++)
                {
                    m_scrollView.RemoveData(delList[i]);
                }

                UpdateItemSelectDisplay();

                // The empty check uses the group's units after the removals.
                if (Player.Instance.MailMgr.GetMailGroup(MailType.Social).GetAllUnits().Count == 0)
                {
                    m_noMessageTxt.text = Language.Trans("##1262"/*暂无邮件*/);
                }
            }
        }
        else if (cmd == CMDDef.Mail_GroupAdd)//如果出现插入的情况，一定只有1条
        {
            // At least one unit now exists, so the empty text is cleared.
            m_noMessageTxt.text = "";
            m_scrollView.AppendDatas(args[0] as MailUnit,true, true);
            UpdateItemSelectDisplay();
        }
        else if (cmd == CMDDef.PlayerLogin)
        {
            // On login this window rebuilds its list instead of closing.
            UpdateDisplay();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Stops the timed social updates started in Start.
        MailActiveUtils.Instance.DisableSocial();
    }
}

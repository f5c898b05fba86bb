/*
 * Shows the full content of one AwardMail in a window. SetInitParams takes the mail from args[0]
 * and must run before Start, because Start reads it to set the title, wire both buttons and lay
 * out the content. A mail with no Award gets a larger paper and a taller text area, and the delete
 * button moves to where the award button sits. A mail with an Award builds one item per reward.
 * Claiming sends a request, and the award button hides only when a successful reply reaches
 * HandlerNetWorkCmd.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Core;

public class MailInfoWindow : UIWindow
{
    [SerializeField]
    protected Image m_icon = null;
    [SerializeField]
    protected Text m_titleTxt = null;
    [SerializeField]
    protected Text m_dateTxt = null;
    [SerializeField]
    protected Text m_infoTxt = null;
    [SerializeField]
    protected Image m_paper = null;
    [SerializeField]
    protected ScrollRect m_infoScroll = null;
    [SerializeField]
    protected ScrollRect m_awardScroll = null;
    [SerializeField]
    protected RectTransform m_awardContent = null;
    [SerializeField]
    protected UIButton m_awardBtn = null;
    [SerializeField]
    protected Button m_deleteBtn = null;
    [SerializeField]
    protected Sprite m_largetPaper = null;

    /// <summary>
    /// Set only in SetInitParams. Start, the layout code and both button handlers read it, so the
    /// window must be opened with an AwardMail as its first argument.
    /// </summary>
    AwardMail m_mail;

    protected override void Start()
    {
        titleText.text = m_mail.Title;

        m_awardBtn.onClick.AddListener(AwardBtnClick);
        m_deleteBtn.onClick.AddListener(DeleteBtnClick);

        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        m_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_mail.Icon);
        m_titleTxt.text = m_mail.Title;
        m_dateTxt.text = m_mail.GetDate();
        m_infoTxt.text = m_mail.Message;

        // Starting size of the message viewport. The no-award branch raises its height to 805, and
        // the overflow check below compares against whichever height is in force.
        Vector2 scrollSize = new Vector2(590, 565);

        if(m_mail.Award == null)
        {
            m_paper.sprite = m_largetPaper;
            (m_paper.transform as RectTransform).sizeDelta = new Vector2(676, 1052);
            scrollSize.y = 805;
            (m_infoScroll.transform as RectTransform).sizeDelta = (m_infoTxt.transform as RectTransform).sizeDelta = scrollSize;
            // The delete button takes the award button's spot, matched by centre points, because
            // the award button is hidden on the next line.
            m_deleteBtn.transform.RelativeRect(m_awardBtn.transform, new Vector3(0.5f, 0.5f), new Vector3(0.5f, 0.5f));

            m_awardBtn.gameObject.SetActive(false);
            m_awardScroll.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            UpdateAwardDisplay();
            m_awardBtn.gameObject.SetActive(m_mail.NoDrawed);
        }

        // Worked example with an award: a preferredHeight of 700 exceeds 565, so the content
        // becomes 760 tall and vertical scrolling is on. At 500 the content stays 565 and
        // scrolling is off.
        if (m_infoTxt.preferredHeight > scrollSize.y)
        {
            scrollSize.y = m_infoTxt.preferredHeight + 60;
            m_infoScroll.vertical = true;
        }
        else
        {
            m_infoScroll.vertical = false;
        }

        m_infoScroll.content.sizeDelta = scrollSize;

        (m_infoTxt.transform as RectTransform).anchoredPosition = new Vector2(0, 0);
    }

    void UpdateAwardDisplay()
    {
        // Each reward becomes an AwardItem parented without keeping its world position. The layout
        // is then rebuilt at once, so the sizeDelta checks below see the new children.
        List<IDataDisplayIcon> lst = m_mail.Award.GetAllAward();

        for(int i = 0; i < lst.Count; i++)
        {
            AwardItem awarditem = AwardItem.Create(lst[i]);
            awarditem.transform.SetParent(m_awardContent, false);
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(m_awardContent);

        // Rows wider than 680 stretch the scroll content to the same width. Narrower rows turn
        // horizontal scrolling off.
        if (m_awardContent.sizeDelta.x > 680)
        {
            Vector2 size = m_awardScroll.content.sizeDelta;
            size.x = m_awardContent.sizeDelta.x;
            m_awardScroll.content.sizeDelta = size;
        }
        else
        {
            m_awardScroll.horizontal = false;
        }

        // Centres the reward row inside the scroll content.
        RelativeCoord.InnerRelative(m_awardContent, m_awardScroll.content, new Vector3(0.5f, 0.5f), new Vector3(0.5f, 0.5f));
    }

    public void DeleteBtnClick()
    {
        // A mail whose award is still unclaimed (NoDrawed) cannot be deleted, and a localized tip
        // is shown instead. Otherwise the delete request is sent and the window closes without
        // waiting for the reply.
        if (m_mail.NoDrawed)
        {
            TipsCoontrol.Show(Language.Trans("##1268"), 24);
        }
        else
        {
            new RqtDeleteMails(m_mail).Exec();
            Close();
        }
    }

    public void AwardBtnClick()
    {
        new RqtGetMailsAward(m_mail).Exec();
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);

        m_mail = (AwardMail)args[0];
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);

        RqtGetMailsAward rqt = requester as RqtGetMailsAward;
        // Only a RqtGetMailsAward reply with Code 0 hides the button. Other requests and non-zero
        // codes leave it visible, so the player can try again.
        if (rqt != null && rqt.Code == 0)
        {
            m_awardBtn.gameObject.SetActive(false);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        ResourceManager.Instance.UnloadFile(Key.path);
    }
}

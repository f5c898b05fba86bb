/*
 * A reusable list row for one AwardMail. The loop list calls SetLoopItemData, which stores the
 * mail and redraws the row. In selection mode the toggle shows and the award icon hides, and the
 * toggle writes its state back to the mail's IsSelect. A click on a mail whose IsIntact is false
 * first sends a RqtMailInfo. When the reply for that same mail arrives, the row refreshes its red
 * point and runs the click again, which then opens MailInfoWindow.
 */
using UnityEngine;
using UnityEngine.UI;

using Core;

public class MailItem : NetWorkCmdComponent, ILoopIItem
{
    [SerializeField]
    protected Image m_headIcon = null;
    [SerializeField]
    protected Text m_nameTxt = null;
    [SerializeField]
    protected Text m_dateTxt = null;
    [SerializeField]
    protected UIImage m_awardIcon = null;
    [SerializeField]
    protected Toggle m_toggleBtn = null;

    /// <summary>
    /// While true, UpdateAwardStatus returns early, so the award icon stays hidden behind the
    /// toggle.
    /// </summary>
    private bool isShowSelectButton = false;

    private AwardMail m_mail;

    void Start()
    {
        m_toggleBtn.onValueChanged.AddListener(ToggleButtonListener);
    }

    public void ShowSelectButton(bool b)
    {
        isShowSelectButton = b;

        m_toggleBtn.gameObject.SetActive(b);
        if (b)
        {
            m_awardIcon.enabled = false;
        }
        else
        {
            UpdateAwardStatus();
        }
    }

    public void UpdateToggleButtonStataus()
    {
        m_toggleBtn.isOn = m_mail.IsSelect;
    }

    void UpdateDisplay()
    {
        m_headIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_mail.Icon);
        m_nameTxt.text = m_mail.Title;
        m_dateTxt.text = m_mail.GetDate();

        m_toggleBtn.isOn = m_mail.IsSelect;

        UpdateReadStatus();
        UpdateAwardStatus();
        UpdateToggleButtonStataus();

        // Reapplies selection mode to a row the list has reused, keeping the toggle visible.
        if (isShowSelectButton)
        {
            ShowSelectButton(isShowSelectButton);
        }
    }

    public void ItemClickListener()
    {
        // A mail that is not intact is never opened directly. HandlerNetWorkCmd calls this method
        // again once the info reply comes back.
        if(!m_mail.IsIntact)
        {
            new RqtMailInfo(m_mail).Exec();
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.MailInfoWindow, m_mail);
        }
    }

    public void ToggleButtonListener(bool b)
    {
        m_mail.IsSelect = b;
    }

    public void UpdateReadStatus()
    {
        // The red point shows while Readed is false or NoDrawed is true, so a read mail with an
        // unclaimed award still shows it.
        RedPointEx.Get(gameObject, new Vector3(1, 0.5f, -10), new Vector3(1, 0.5f, -10)).EnablePoint = (!m_mail.Readed || m_mail.NoDrawed);
    }

    public void UpdateAwardStatus()
    {
        if (isShowSelectButton) return;

        m_awardIcon.enabled = m_mail.NoDrawed;
    }

    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }

    public void SetLoopItemData(object data)
    {
        m_mail = data as AwardMail;

        UpdateDisplay();
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if (requester is RqtMailInfo)
        {
            // Rows are reused, so a reply is acted on only when its Mail equals the mail this row
            // holds now.
            if ((response as MailInfoResponse).Mail == m_mail)
            {
                UpdateReadStatus();
                ItemClickListener();
            }
        }
    }
}

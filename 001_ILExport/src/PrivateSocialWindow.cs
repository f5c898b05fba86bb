/*
 * Shows one private conversation, held in a SocialMailUnit, as a scrolling list with an input box.
 * SetInitParams takes the unit directly, or finds or creates it in the social mail group for a
 * given player. It then either shows the cached mails or requests them and waits for
 * Mail_UnitInit. New mails arrive through Mail_UnitAddMail and are appended, with a time separator
 * after long gaps.
 */
using UnityEngine;
using Core;

public class PrivateSocialWindow : UIWindow
{
    /// <summary>
    /// Values for args[0] in SetInitParams. Only 0 is tested; any other value opens a chat with a
    /// player.
    /// </summary>
    public const int TYPE_0 = 0;
    public const int TYPE_1 = 1;


    [SerializeField] protected LoopListController m_scroll = null;
    [SerializeField] protected UnityEngine.UI.InputField m_inputField = null;

    SocialMailUnit m_smu = null;
    /// <summary>
    /// Newest mail shown, used to decide when a time separator is needed; it is reset on each full
    /// reload.
    /// </summary>
    SocialMail m_lastMail = null;
    /// <summary>
    /// Scroll bottom inset captured from the prefab, so UpdateDisplay can restore it after hiding
    /// the input.
    /// </summary>
    Vector2 m_scrollOffsetMin;

    protected override void Awake()
    {
        base.Awake();

        //回调处理
        this.RegistCmd("Mail_UnitInit");
        this.RegistCmd("Mail_UnitAddMail");
        this.RegistCmd("PlayerLogin");
        this.RegistCmd("Translate_Complete");

        //按钮事件
        backButton.onClick.AddListener(Close);

        m_scrollOffsetMin = (m_scroll.transform as RectTransform).offsetMin;
    }

    public void UpdateDisplay()
    {
        titleText.text = m_smu.Title;
        m_lastMail = null;

        // Unit ID 0 has no reply box: the input row is hidden and the list is stretched to 5 units
        // from the bottom.
        if (m_smu.ID == 0)
        {
            m_inputField.transform.parent.gameObject.SetActive(false);
            (m_scroll.transform as RectTransform).offsetMin = new Vector2(0, 5);
        }
        else
        {
            m_inputField.transform.parent.gameObject.SetActive(true);
            (m_scroll.transform as RectTransform).offsetMin = m_scrollOffsetMin;
        }

        var mails = m_smu.GetMails();
        if (mails.Count > 0)
            m_lastMail = mails[mails.Count - 1] as SocialMail;

        m_scroll.SetDatas(mails);
    }

    public void EmojButtonClick()
    {
    }

    public void SendButtonClick()
    {
        var t = m_inputField.text;
        if (!string.IsNullOrEmpty(t))
        {
            // The input is cleared before the request; the list itself only grows from
            // Mail_UnitAddMail or a reload.
            m_inputField.text = "";

            new RqtPrivateMailSend(new SocialMail(m_smu.ID, Player.Instance.Name, Player.Instance.HeadPhoto, t)).Exec();
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);

        //多种窗口公用窗口
        var type = (int)(args[0]);
        if (type == 0)
        {
            //全局邮件进入
            m_smu = (SocialMailUnit)args[1];
        }
        else
        {
            var toPlayer = (OtherPlayerInfo)args[1];
            var mg = Player.Instance.MailMgr.GetMailGroup<SocialMailGroup>(MailType.Social);
            m_smu = (SocialMailUnit)(mg.GetUnit(toPlayer.ID) ?? mg.GetAndAddUnit(toPlayer.ID,
                                                                toPlayer.PlayerName,
                                                                toPlayer.HeroHead));
        }

        // Mails are fetched when AnyNew is set or when no mail is loaded (max ID 0); in that case
        // UpdateDisplay runs later from Mail_UnitInit.
        if (m_smu.AnyNew || m_smu.GetMaxID() == 0)
            new RqtMails(m_smu).Exec();
        else
            UpdateDisplay();


        MailActiveUtils.Instance.ActivePrivateSocial(m_smu.ID);
    }


    /// <summary>
    /// 当窗体接受reshow时调用
    /// </summary>
    /// <param name="args"></param>
    public override void ReShow(params object[] args)
    {
        base.ReShow(args);
        // Reshowing re-runs the full setup, so the same window can switch to another conversation.
        SetInitParams(args);
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);

        if (cmd == "Mail_UnitInit")
        {
            UpdateDisplay();
        }
        else if (cmd == "Mail_UnitAddMail")
        {
            var mail = args[0] as SocialMail;
            if (mail.Type == m_smu.Type && mail.UnitID == m_smu.ID)
            {
                // A gap above 300 in Date inserts a separator mail first; for example, a last mail
                // at 1000 and a new one at 1400 gives 400 > 300. After a reload of an empty list,
                // the first mail gets no separator.
                if (m_lastMail != null && (mail.Date - m_lastMail.Date) > 300)
                    m_scroll.AppendDatas(new SocialMail(m_smu.ID, mail.Date), false, true);
                m_lastMail = mail;
                m_scroll.AppendDatas(m_lastMail, false, true);
            }
        }
        else if (cmd == "PlayerLogin")
        {
            var mg = Player.Instance.MailMgr.GetMailGroup<SocialMailGroup>(MailType.Social);
            // Re-resolves the unit by ID in the current mail group, creating it with the old title
            // and icon if absent, then fetches mails again.
            m_smu = (SocialMailUnit)(mg.GetUnit(m_smu.ID) ?? mg.GetAndAddUnit(m_smu.ID,
                                                                m_smu.Title,
                                                                m_smu.Icon));
            new RqtMails(m_smu).Exec();

            MailActiveUtils.Instance.ActivePrivateSocial(m_smu.ID);
        }
        else if(cmd == "Translate_Complete")
        {
            var mails = m_smu.GetMails();
            if (mails.Count > 0)
                m_lastMail = mails[mails.Count - 1] as SocialMail;

            // Reloads the translated text while keeping the reader's place: the offset is saved
            // before SetDatas and restored afterward.
            var yoffset = m_scroll.GetCurrentItemsOffset();
            m_scroll.SetDatas(mails, m_scroll.DataIndex);
            m_scroll.SetContentOffset(yoffset);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Pairs with the ActivePrivateSocial calls made on open and on login.
        MailActiveUtils.Instance.DisablePrivateSocial();
    }
}

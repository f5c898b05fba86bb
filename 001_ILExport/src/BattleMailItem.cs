/*
 * Renders one battle-report row in a recycled mail list and opens the matching detail window when
 * clicked. The list hands each row its data through SetLoopItemData, and the Mail setter stores
 * the mail and redraws at once, so a reused row always shows its current mail. The three stat
 * slots are filled by report type. Type 3 shows zeros, type 4 reads the mail as a ScoutMail, and
 * any other type reads it as a BattlePVPMail. A click on a mail that is not fully loaded first
 * asks the server for it, and the network reply re-enters the click path.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class BattleMailItem : NetWorkCmdComponent,ILoopIItem
{

    [SerializeField] protected UIImage m_icon;
    [SerializeField] protected UIText m_nameTxt;
    [SerializeField] protected UIText m_dateTxt;

    [SerializeField] protected UIText m_fighterNameTxt;
    [SerializeField] protected Text[] m_dataTxt; //切磋数据，排序依次是：攻击力；受到损失；我方损失（和侦查数据是一样的：引用复用）
    [SerializeField] protected UIImage[] m_dataIcon;//切磋数据，排序依次是：攻击力；受到损失；我方损失（和侦查数据是一样的：引用复用）

    [SerializeField] protected RectTransform m_line;

    [SerializeField] protected Toggle m_toggleBtn;

    private BattleMail m_mail;

    public  BattleMail Mail
    {
        set
        {
            m_mail = value;
            UpdateDisplay();
        }
        get
        {
            return m_mail;
        }
    }



    void Start()
    {
        // The toggle writes its state back to the mail's IsSelect, so the selection lives on the
        // mail object and outlasts the row being recycled.
        m_toggleBtn.onValueChanged.AddListener(ToggleButtonListener);
    }

    private bool isShowSelectButton = false;
    public void ShowSelectButton(bool b)
    {
        isShowSelectButton = b;
        m_toggleBtn.gameObject.SetActive(b);
    }


    public void UpdateDisplay()
    {
        m_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_mail.Icon);
        m_nameTxt.text = m_mail.Title;
        m_dateTxt.text = Number2StringUtils.Time2PossibleDate(m_mail.Date, 60 * 60*10);

        if(m_mail.ReportType == 3)
        {
            m_fighterNameTxt.text = "";

            m_dataIcon[0].SetSpriteWithNativeSize(ResourceManager.Instance.GetAsset<Sprite>("renwu_icon_03"));
            m_dataIcon[1].SetSpriteWithNativeSize(ResourceManager.Instance.GetAsset<Sprite>("pb_mail_icon_hur"));
            m_dataIcon[2].SetSpriteWithNativeSize(ResourceManager.Instance.GetAsset<Sprite>("pb_mail_icon_dead"));
            m_dataIcon[2].enabled = true;
            string[] icon = new string[] { "pb_mail_icon_damage", "pb_mail_icon_hur", "pb_mail_icon_dead" };
            for (int i = 0; i < m_dataTxt.Length; i++)
            {
                m_dataIcon[i].SetSpriteWithNativeSize(ResourceManager.Instance.GetAsset<Sprite>(icon[i]));
                m_dataTxt[i].text = "0";
            }
        }
        else if (m_mail.ReportType == 4)
        {
            ScoutMail mail = m_mail as ScoutMail;
           
            m_fighterNameTxt.text = Language.Trans("##1279", mail.TargetName);
            // Scout reports use only two slots, so the third icon and text are hidden.
            m_dataIcon[2].enabled = false;
            m_dataTxt[2].text = "";

            string[] icon = new string[] { "pb_mail_icon_defence", "pb_mail_icon_resource" };
            // The soldier count is shown only when the scout Level is above 2, and as "???"
            // otherwise; N0 adds group separators, so 12345 becomes 12,345 under en-US formatting.
            string[] txt = new string[] { mail.Level > 2 ? mail.AllSoldierCount.ToString("N0") : "???", mail.AllSourceCount.ToString("N0") };
            for (int i = 0; i < 2; i++)
            {
                m_dataTxt[i].text = txt[i];
                m_dataIcon[i].SetSpriteWithNativeSize(ResourceManager.Instance.GetAsset<Sprite>(icon[i]));
            }
        }
        else {
            BattlePVPMail mail = m_mail as BattlePVPMail;
            m_fighterNameTxt.text = Language.Trans("##1294", mail.FighterName);

            // FightData is indexed by slot, so it must hold at least as many entries as m_dataTxt.
            int[] datas = mail.FightData;

            m_dataIcon[2].enabled = true;
            string[] icon = new string[] { "pb_mail_icon_damage", "pb_mail_icon_hur", "pb_mail_icon_dead" };
            for (int i = 0; i < m_dataTxt.Length; i++)
            {
                m_dataTxt[i].text = datas[i].ToString("N0");
                m_dataIcon[i].SetSpriteWithNativeSize(ResourceManager.Instance.GetAsset<Sprite>(icon[i]));
            }
        }
        UpdateReadStatus();
        UpdateToggleButtonStataus();

        if (isShowSelectButton)
        {
            ShowSelectButton(isShowSelectButton);
        }
    }

    public void UpdateToggleButtonStataus()
    {
        // Setting isOn fires onValueChanged when the value changes, which writes the same value
        // back to IsSelect.
        m_toggleBtn.isOn = m_mail.IsSelect;
    }

    public void UpdateReadStatus()
    {
        // The red point is shown while the mail is unread.
        RedPointEx.Get(this.gameObject, new Vector3(1f, 0.5f, -10), new Vector3(1f, 0.5f, -10)).EnablePoint = !m_mail.Readed;
    }

    public void ItemClick()
    {
        //若信息不完整，先请求邮件的所有信息
        if (!m_mail.IsIntact)
        {
            // An incompletely loaded mail stops here; HandlerNetWorkCmd calls ItemClick again once
            // the reply for this mail arrives.
            new RqtMailInfo(m_mail).Exec();
            return;
        }

        if (m_mail.ReportType == 3)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.MailInfoWindow, m_mail);
        }
        else if (m_mail.ReportType == 4)
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.ScoutMailWindow, m_mail);
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.BattleMailWindow, m_mail);
        }
        
    }

    public void ToggleButtonListener(bool b)
    {
        m_mail.IsSelect = b;
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if(requester is RqtMailInfo)
        {
            // Replies for other mails are ignored, because the check compares against this row's
            // own mail.
            if((response as MailInfoResponse).Mail == m_mail)
            {
                UpdateReadStatus();
                ItemClick();
            }
        }
    }

    public RectTransform GetMyRectTransform()
    {
        return this.transform as RectTransform;
    }

    public void SetLoopItemData(object data)
    {
        Mail = data as BattleMail;
    }
}

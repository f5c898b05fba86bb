/*
 * A reusable list row for one social MailUnit. SetLoopItemData stores the unit and redraws the
 * row. The row also listens for three commands and redraws when the unit it holds now is named.
 * The head area shows either a legion flag or a player photo, depending on the unit's ID. The
 * toggle writes selection back to IsSelect. A click opens PrivateSocialWindow with 0 and the unit.
 */
using UnityEngine;
using UnityEngine.UI;

using Core;

public class MailSocialUnitItem : CmdComponent, ILoopIItem
{
    [SerializeField]
    protected PlayerHeadPhoto m_playerHead = null;
    [SerializeField]
    protected LegionFlagView m_legionFlag = null;
    [SerializeField]
    protected Text m_nameTxt = null;
    [SerializeField]
    protected Text m_dateTxt = null;
    [SerializeField]
    protected Text m_infoTxt = null;
    [SerializeField]
    protected Toggle m_toggleBtn = null;

    private bool isShowSelectButton = false;

    private MailUnit m_mailUnit;

    void Start()
    {
        // Every row registers all three commands, and HandlerCmd drops those that concern other
        // units.
        this.RegistCmd("Mail_UnitInfoUpdate", false, CmdPriority.Normal);
        this.RegistCmd("Mail_UnitAddMail", false, CmdPriority.Normal);
        this.RegistCmd("Mail_UnitNewStatusUpdate", false, CmdPriority.Normal);

        m_toggleBtn.onValueChanged.AddListener(ToggleButtonListener);
    }

    public void ShowSelectButton(bool b)
    {
        isShowSelectButton = b;

        m_toggleBtn.gameObject.SetActive(b);
    }

    public void UpdateToggleButtonStataus()
    {
        m_toggleBtn.isOn = m_mailUnit.IsSelect;
    }

    void UpdateDisplay()
    {
        UpdateHeadPhoto();
        ShowHadNew();

        m_nameTxt.text = m_mailUnit.Title;
        m_infoTxt.text = m_mailUnit.Info;
        // The unit is cast to SocialMailUnit to read Date, so this row expects social units. The
        // value 36000 is passed on as the second argument.
        m_dateTxt.text = Number2StringUtils.Time2PossibleDate((m_mailUnit as SocialMailUnit).Date, 36000);
        UpdateToggleButtonStataus();

        if (isShowSelectButton)
        {
            ShowSelectButton(isShowSelectButton);
        }
    }

    void UpdateHeadPhoto()
    {
        // ID 0 shows the legion flag, with Icon parsed as an int (int.Parse throws on non-numeric
        // text). Any other ID shows the player head built from Icon and ID.
        if (m_mailUnit.ID == 0)
        {
            m_legionFlag.gameObject.SetActive(true);
            m_playerHead.gameObject.SetActive(false);

            m_legionFlag.Data = int.Parse(m_mailUnit.Icon);
        }
        else
        {
            m_legionFlag.gameObject.SetActive(false);
            m_playerHead.gameObject.SetActive(true);

            m_playerHead.SetData(m_mailUnit.Icon, m_mailUnit.ID);
        }
    }

    void ShowHadNew()
    {
        // The red point follows AnyNew only.
        RedPointEx.Get(gameObject, new Vector3(1, 0.5f, -10), new Vector3(1, 0.5f, -10)).EnablePoint = m_mailUnit.AnyNew;
    }

    public void ItemClickListener()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.PrivateSocialWindow, 0, m_mailUnit);
    }

    void ToggleButtonListener(bool b)
    {
        m_mailUnit.IsSelect = b;
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        if (cmd == "Mail_UnitInfoUpdate")
        {
            MailUnit unit = args[0] as MailUnit;
            // Rows are reused, so updates for other units are ignored.
            if (unit == m_mailUnit)
            {
                UpdateDisplay();
            }
        }
        else
        if(cmd == "Mail_UnitNewStatusUpdate")
        {
            if ((args[0] as MailUnit) == m_mailUnit)
            {
                ShowHadNew();
            }
        }
        else
        if(cmd == "Mail_UnitAddMail")
        {
            // This command carries a BaseMail rather than a unit, so the match is its UnitID
            // against this row's ID.
            if ((args[0] as BaseMail).UnitID == m_mailUnit.ID)
            {
                UpdateDisplay();
            }
        }
    }

    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }

    public void SetLoopItemData(object data)
    {
        m_mailUnit =data as MailUnit;
        UpdateDisplay();
    }
}

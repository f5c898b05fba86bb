/*
 * Renders one row of a farm mail list: its icon, source name, date, a title chosen by SourceType,
 * a count line and a coordinate button that jumps to the map. Assigning Mail, directly or through
 * SetLoopItemData, redraws the row at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class FarmMailItem : MonoBehaviour,ILoopIItem
{

    [SerializeField] protected UIImage m_icon;
    [SerializeField] protected UIText m_sourceNameTxt;
    [SerializeField] protected UIText m_titleTxt;
    [SerializeField] protected UIText m_dateTxt;
    [SerializeField] protected UIText m_farmValueTxt;
    [SerializeField] protected UIButton m_pointButotn;

    private FarmMail m_mail;

    public FarmMail Mail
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

    public void UpdateDisplay()
    {
        m_icon.sprite = ResourceManager.Instance.GetAsset<Sprite>(m_mail.Icon);
        m_sourceNameTxt.text = m_mail.SourceName;
        m_dateTxt.text = Number2StringUtils.Time2PossibleDate(m_mail.Date, 60 * 60 * 10);

        // SourceType 1 and 2 have their own titles; every other value shares the third.
        switch (m_mail.SourceType)
        {
            case 1:
                m_titleTxt.text = Language.Trans("##1311");
                break;
            case 2:
                m_titleTxt.text = Language.Trans("##1312");
                break;
            default:
                m_titleTxt.text = Language.Trans("##1313");
                break;
        }

        // Report type 6 shows no count; every other type shows Count with group separators.
        if(m_mail.ReportType == 6)
        {
            m_farmValueTxt.text = "";
        }
        else
        {
            m_farmValueTxt.text = Language.Trans("##1289", m_mail.Count.ToString("N0"));
        }

        // The button label is the translated text filled with the mail's x and y coordinates.
        m_pointButotn.Text = Language.Trans("##1270", m_mail.Local.x, m_mail.Local.y);
    }

    public void PointTxtClick()
    {
        MapManager.Instance.EnterMap(m_mail.Local);
        UIManager.Instance.CloseAllWindows();
    }

    public RectTransform GetMyRectTransform()
    {
        return this.transform as RectTransform;
    }

    public void SetLoopItemData(object data)
    {
        Mail = data as FarmMail;
    }
}

/*
 * Draws one row of a private social conversation in a loop list. A row is either a date separator
 * or a chat bubble. SetLoopItemData stores the SocialMail and redraws the whole row from it. For a
 * bubble, the text is measured at a width capped from the screen width, and the text, bubble and
 * row sizes are derived from that measurement. The layout is then mirrored for the player's own
 * messages (right side, translate button hidden) and for other players' messages (left side,
 * translate button shown). Head, arrow, bubble and translate button are placed through
 * RelativeCoord calls. The translate button sends the mail for translation into the system
 * language.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class PrivateSocialItem : MonoBehaviour,ILoopIItem
{
    [SerializeField]
    protected RectTransform m_rcHead;

    [SerializeField]
    protected RectTransform m_rcArrow;

    [SerializeField]
    protected RectTransform m_infoRt;

    [SerializeField]
    protected RectTransform m_dateRt;

    [SerializeField]
    protected PlayerHeadPhoto m_headIcon;

    [SerializeField]
    protected Text m_nameTxt;

    [SerializeField]
    protected Image m_arrow;

    [SerializeField]
    protected Image m_messageBg;

    [SerializeField]
    protected Text m_messageTxt;

    [SerializeField]
    protected Text m_dateTxt;

    [SerializeField]
    protected UIButton m_transfBtn;

    [SerializeField]
    protected Sprite m_msgbgLeft;

    [SerializeField]
    protected Sprite m_msgbgRight;



    /// <summary>
    /// Set once in Awake from the current UI resolution width minus a fixed margin; it caps the
    /// message text width.
    /// </summary>
    int MaxWidth = 0;

    void Awake()
    {
        MaxWidth = (int)UIManager.Instance.CurrentFloatResolution.x - 245;

        // The listener is added once in Awake, so reusing the row does not stack handlers.
        m_transfBtn.onClick.AddListener(OnClickTransfBtn);
    }

    /// <summary>
    /// Assigned by SetLoopItemData; UpdateDisplay and UpdateHeadPhoto read it without a null check.
    /// </summary>
    SocialMail m_mail;

    void UpdateDisplay()
    {
        // A date row shows only the date part, and a message row shows only the info part.
        m_infoRt.gameObject.SetActive(m_mail.IsSpliteDate == false);
        m_dateRt.gameObject.SetActive(m_mail.IsSpliteDate);
        

        if (m_mail.IsSpliteDate)
        {
            // A date row gets a fixed height of 40.
            m_dateTxt.text = Number2StringUtils.Time2PossibleDate(m_mail.Date, 36000);

            (base.transform as RectTransform).sizeDelta = new Vector2(0, 40);
        }
        else
        {
            UpdateHeadPhoto();

            m_nameTxt.text = m_mail.Title;

            (m_messageTxt.transform as RectTransform).sizeDelta = new Vector2(MaxWidth, 30);

            // The text rect was just made MaxWidth wide, so the preferredHeight read below is
            // measured with wrapping at the cap. Non-empty translated text takes priority over the
            // original message.
            m_messageTxt.text = string.IsNullOrEmpty(m_mail.TransMessage) ? m_mail.Message : m_mail.TransMessage;


            float messageHight = m_messageTxt.preferredHeight;//获得文本实际所需高度

            // Example: 25 becomes 60 and 90 becomes 120; the extra 30 pads the bubble.
            messageHight = messageHight < 30 ? 60 : (messageHight + 30);

            float messageWidth = m_messageTxt.preferredWidth;

            // Short messages keep their own preferred width, so the bubble shrinks to fit them.
            messageWidth = messageWidth > MaxWidth ? MaxWidth : messageWidth;

            (m_messageTxt.transform as RectTransform).sizeDelta = new Vector2(messageWidth, messageHight);

            (m_messageBg.transform as RectTransform).sizeDelta = new Vector2(messageWidth + 40,messageHight);//需要对矩形区域重新设置 使文本框核矩形区域能充满 

            (base.transform as RectTransform).sizeDelta = new Vector2(0, messageHight > 120 ? (messageHight + 30) : 130);

            //更新信件文本的相对矩形区域的位置
            Core.RelativeCoord.InnerRelative(m_messageTxt.transform as RectTransform,
                m_messageBg.transform as RectTransform, new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 5));


            // The row height set above is the bubble height plus 30 when that height is over 120,
            // otherwise 130. Example: 60 gives 130 and 150 gives 180.
            if (m_mail.IsSelf)
            {
                //玩家自身
                m_arrow.transform.localScale = new Vector3(1, 1, 1);

                m_messageBg.sprite = m_msgbgRight;

                // An x scale of -1 mirrors both the head and the translate button for the player's
                // own side.
                m_transfBtn.transform.localScale = m_headIcon.transform.localScale = new Vector3(-1, 1, 1);

                //更新头像相对于信件的左右位置
                Core.RelativeCoord.InnerRelative(m_rcHead.transform as RectTransform,
                    m_rcHead.transform.parent.transform as RectTransform, new Vector3(1, 1, 0), new Vector3(1, 1, -5));

                //更新小箭头相对于头像的左右位置
                Core.RelativeCoord.SameRelative(m_rcArrow.transform as RectTransform,
                    m_rcHead as RectTransform, new Vector3(0, 1, 10), new Vector3(0.5f, 0.5f, 8));

                //更新信件文本框相对于小箭头的位置
                if (messageHight > 110)
                {
                    // Own bubbles taller than 110 use a different anchoring against the arrow than
                    // shorter ones.
                    Core.RelativeCoord.SameRelative(m_messageBg.transform as RectTransform,
                        m_rcArrow.transform as RectTransform, new Vector3(0, 1, 10), new Vector3(0.5f, 1, 50));
                }
                else
                {
                    Core.RelativeCoord.SameRelative(m_messageBg.transform as RectTransform,
                       m_rcArrow.transform as RectTransform, new Vector3(0, 1, 10), new Vector3(0.5f, 0.5f, 0));
                }

                // The player's own messages never show the translate button.
                m_transfBtn.gameObject.SetActive(false);

                //翻译文本 的出现位置
                Core.RelativeCoord.SameRelative(m_transfBtn.transform as RectTransform,
                    m_messageBg.transform as RectTransform, new Vector3(0, 1, -10), new Vector3(0.5f, 0.5f, 0f));
            }
            else
            {
                //其他玩家

                m_arrow.transform.localScale = new Vector3(-1, 1, 1);

                // Other players' rows use the left bubble sprite and no mirroring.
                m_messageBg.sprite = m_msgbgLeft;

                m_transfBtn.transform.localScale = m_headIcon.transform.localScale = new Vector3(1, 1, 1);


                //更新头像相对于信件的左右位置m_rcHead
                Core.RelativeCoord.InnerRelative(m_rcHead.transform as RectTransform,
                    m_rcHead.transform.parent.transform as RectTransform, new Vector3(0, 0, 0), new Vector3(1, 1, -5));

                //更新小箭头相对于头像的左右位置
                Core.RelativeCoord.SameRelative(m_rcArrow.transform as RectTransform, m_rcHead as RectTransform,
                    new Vector3(1, 0, -10), new Vector3(0.5f, 0.5f, 8));

                //更新信件文本框相对于小箭头的位置
                if (messageHight > 140)
                {
                    // The threshold here is 140, not 110. Example: a height of 120 takes the tall
                    // layout for own messages but the short layout for others.
                    Core.RelativeCoord.SameRelative(m_messageBg.transform as RectTransform,
                        m_rcArrow.transform as RectTransform, new Vector3(1, 0, -10), new Vector3(0.5f, 1, 50));
                }
                else
                {
                    Core.RelativeCoord.SameRelative(m_messageBg.transform as RectTransform,
                        m_rcArrow.transform as RectTransform, new Vector3(1, 0, -10), new Vector3(0.5f, 0.5f, 0));
                }

                m_transfBtn.gameObject.SetActive(true);

                //翻译文本 的出现位置
                Core.RelativeCoord.SameRelative(m_transfBtn.transform as RectTransform,
                    m_messageBg.transform as RectTransform, new Vector3(1, 0, 10), new Vector3(0.5f, 0.5f, 0f));
            }

            //更新 标题跟随信息体的相对位置
            Core.RelativeCoord.InnerRelative(m_infoRt.transform as RectTransform,
                base.transform as RectTransform, new Vector3(0.5f, 0.5f, 0), new Vector3(1, 1, 0));
        }
    }

    public void UpdateHeadPhoto()
    {
        // Own messages show the local player's head photo and user ID instead of the mail's Icon
        // and UnitID.
        if (m_mail.IsSelf)
        {
            m_headIcon.SetData(Player.Instance.HeadPhoto, Player.Instance.UserID);
        }
        else
        {
            m_headIcon.SetData(m_mail.Icon, m_mail.UnitID);
        }
    }

    #region ILoopItem接口实现

    public RectTransform GetMyRectTransform()
    {
        // Used by the loop list to size and place this row.
        return base.transform as RectTransform;
    }

    public void SetLoopItemData(object data)
    {
        // A non-SocialMail value gives null here.
        m_mail = data as SocialMail;

        UpdateDisplay();
    }

    #endregion

    protected void OnClickTransfBtn()
    {
        // The mail and the device's system language are passed; the third argument is null.
        LanguageTranslate.Instance.SocialMailTranslate(m_mail, Application.systemLanguage, null);
    }
}

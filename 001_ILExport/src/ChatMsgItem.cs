/*
 * ChatMsgItem draws one chat list row from a ChatMessage, either as a time separator or as a
 * message bubble with head photo, VIP level, name and text. Data comes in through SetLoopItemData
 * (the ILoopIItem entry point) or SetData; both store the message and call UpdateDisplay.
 * UpdateDisplay sizes the text and bubble from the text's preferred size. It then mirrors the
 * layout for the player's own messages versus others'. MaxWidth is set in Awake and button
 * listeners are added once in Start, while the text's click listener is rebuilt on every update;
 * every handler reads the stored message.
 */
using System;
using Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChatMsgItem : MonoBehaviour, ILoopIItem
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
    protected UIButton m_headBtn;

    [SerializeField]
    protected GameObject m_vip;

    [SerializeField]
    protected BMPFont_S m_vipBmpFont;

    [SerializeField]
    protected Text m_nameTxt;

    [SerializeField]
    protected Image m_arrow;

    [SerializeField]
    protected Image m_messageBg;

    [SerializeField]
    protected Text m_messageTxt;

    [SerializeField]
    protected Clickable m_msgTxtClickable;

    [SerializeField]
    protected Text m_dateTxt;

    [SerializeField]
    protected Image m_transfImg;

    [SerializeField]
    protected UIButton m_transfBtn;

    [SerializeField]
    protected Sprite m_msgbgLeft;

    [SerializeField]
    protected Sprite m_msgbgRight;

    /// <summary>
    /// Widest allowed message text: current screen width minus 245, so a 1280-wide resolution gives
    /// 1035.
    /// </summary>
    private int MaxWidth;

    /// <summary>
    /// The message currently shown; the click handlers read it, so they always act on what the row
    /// displays now.
    /// </summary>
    private ChatMessage message;

    private void Awake()
    {
        MaxWidth = (int)UIManager.Instance.CurrentFloatResolution.x - 245;
    }

    private void Start()
    {
        // Added once in Start, so reusing the item for other messages does not stack these
        // listeners.
        m_transfBtn.onClick.AddListener(Onclick_Translate);
        m_headBtn.onClick.AddListener(Onclick_Head);
    }

    private void UpdateDisplay()
    {
        // Time rows and message rows share one prefab, and exactly one of the two sections is
        // active.
        m_infoRt.gameObject.SetActive(!message.IsShowTime);
        m_dateRt.gameObject.SetActive(message.IsShowTime);

        bool isNormal = message.Type == ChatMessageType.Normal;
        // The VIP badge shows for every type except Normal.
        m_vip.gameObject.SetActive(!isNormal);

        //时间
        if (message.IsShowTime)
        {
            m_dateTxt.text = Number2StringUtils.Time2PossibleDate(message.Time, 36000);
            (transform as RectTransform).sizeDelta = new Vector2(0, 40);
        }
        //聊天消息
        else
        {
            //头像
            UpdateHeadPhoto();
            //VIP
            m_vipBmpFont.Text = message.VipLevel.ToString();
            //名字
            UpdateName();
            UpdatemsgTestClickEvent();

            //计算内容大小
            (m_messageTxt.transform as RectTransform).sizeDelta = new Vector2(MaxWidth, 30);
            // The text rect was just set to MaxWidth by 30, so preferredHeight below measures
            // wrapping at the widest allowed line.
            m_messageTxt.text = (message.IsShowTranslated ? message.TranslatedMessage : message.Message); ;
            float height = m_messageTxt.preferredHeight;
            // Vertical padding: a preferred height under 30 becomes 60, anything else gains 30, so
            // 24 gives 60 and 50 gives 80.
            height = height < 30 ? 60 : height + 30;
            float width = m_messageTxt.preferredWidth;
            // Width is clamped to MaxWidth; the bubble is then 40 wider than the text.
            width = width > MaxWidth ? MaxWidth : width;

            (m_messageTxt.transform as RectTransform).sizeDelta = new Vector2(width, height);
            (m_messageBg.transform as RectTransform).sizeDelta = new Vector2(width + 40, height);


            (transform as RectTransform).sizeDelta = new Vector2(0, height > 110 ? height + 30 : 130);
            // Before this, the row height is set to the bubble height plus 30 when the bubble
            // exceeds 110, else a fixed 130; a bubble of 80 gives 130 and one of 140 gives 170.
            RelativeCoord.InnerRelative((m_messageTxt.transform as RectTransform), (m_messageBg.transform as RectTransform), new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, 0.5f, 5));

            // Own messages use the right-hand bubble sprite and hide the translate icon. The head,
            // arrow, name and bubble are chained: head to its parent, arrow and name to the head,
            // and bubble to the arrow.
            if (message.IsSelf)
            {
                m_arrow.transform.localScale = new Vector3(1, 1, 1);
                m_transfImg.transform.localScale = m_headIcon.transform.localScale = new Vector3(1, 1, 1);
                m_messageBg.sprite = m_msgbgRight;
                RelativeCoord.InnerRelative((m_rcHead.transform as RectTransform), (m_rcHead.transform.parent.transform as RectTransform), new Vector3(1, 1, 0), new Vector3(1, 1, -5));
                RelativeCoord.SameRelative((m_rcArrow.transform as RectTransform), (m_rcHead.transform as RectTransform), new Vector3(0f, 1, 10), new Vector3(0.5f, 0.5f, 3));
                RelativeCoord.SameRelative((m_nameTxt.transform as RectTransform), (m_rcHead.transform as RectTransform), new Vector3(0, 1, -10), new Vector3(1, 1, 0));
                // The bubble height exceeds 60 only when the preferred text height exceeds 30, and
                // such bubbles are anchored to the arrow differently.
                if (height > 60)
                {
                    RelativeCoord.SameRelative((m_messageBg.transform as RectTransform), (m_rcArrow.transform as RectTransform), new Vector3(0f, 1, 10), new Vector3(1f, 1f, 19f));
                }
                else
                {
                    RelativeCoord.SameRelative((m_messageBg.transform as RectTransform), (m_rcArrow.transform as RectTransform), new Vector3(0f, 1, 10), new Vector3(0.5f, 0.5f, 0f));
                }
                m_transfImg.gameObject.SetActive(false);
            }
            else
            {
                // A negative x scale flips the arrow horizontally for other players' messages.
                m_arrow.transform.localScale = new Vector3(-1, 1, 1);
                m_transfImg.transform.localScale = m_headIcon.transform.localScale = new Vector3(1, 1, 1);
                m_messageBg.sprite = m_msgbgLeft;
                RelativeCoord.InnerRelative((m_rcHead.transform as RectTransform), (m_rcHead.transform.parent.transform as RectTransform), new Vector3(0, 0, 0), new Vector3(1, 1, -5));
                RelativeCoord.SameRelative((m_rcArrow.transform as RectTransform), (m_rcHead.transform as RectTransform), new Vector3(1f, 0, -10), new Vector3(0.5f, 0.5f, 3));
                RelativeCoord.SameRelative((m_nameTxt.transform as RectTransform), (m_rcHead.transform as RectTransform), new Vector3(1, 0, 10), new Vector3(1, 1, 0));
                if (height > 60)
                {
                    RelativeCoord.SameRelative((m_messageBg.transform as RectTransform), (m_rcArrow.transform as RectTransform), new Vector3(1f, 0, -10), new Vector3(1f, 1f, 19f));
                }
                else
                {
                    RelativeCoord.SameRelative((m_messageBg.transform as RectTransform), (m_rcArrow.transform as RectTransform), new Vector3(1f, 0, -10), new Vector3(0.5f, 0.5f, 0f));
                }
                m_transfImg.gameObject.SetActive(true);
                // The translate icon is placed relative to the bubble, so it must follow the
                // bubble's positioning above.
                RelativeCoord.SameRelative((m_transfImg.transform as RectTransform), (m_messageBg.transform as RectTransform), new Vector3(1, 0, 10), new Vector3(0.5f, 0.5f, 0));
            }

            // Runs after the row size was set, since the info block is placed within the row's
            // rect.
            RelativeCoord.InnerRelative((m_infoRt.transform as RectTransform), (transform as RectTransform), new Vector3(0.5f, 0.5f, 0), new Vector3(1, 1, 0));
        }
    }

    public RectTransform GetRectTransform()
    {
        return transform as RectTransform;
    }

    /// <summary>
    /// Own messages take the photo and ID from the current Player rather than from the message.
    /// </summary>
    public void UpdateHeadPhoto()
    {
        if (message.IsSelf)
        {
            m_headIcon.SetData(Player.Instance.HeadPhoto, Player.Instance.UserID);
        }
        else
        {
            m_headIcon.SetData(message.HeadPhoto, message.PlayerID);
        }
    }

    public void UpdateName()
    {
        // Only Normal and share messages rewrite the name; other types leave the text from
        // whatever the item showed before.
        if (message.Type == ChatMessageType.Normal || message.Type == ChatMessageType.LegionChat_Share)
        {
            // With a legion short name, the short name and player name go through a translated
            // format string; without one, the name is the plain player name.
            m_nameTxt.text = !string.IsNullOrEmpty(message.LegionShortName)
                ? Language.Trans("##14309", message.LegionShortName, message.PlayerName)
                : m_nameTxt.text = message.PlayerName;
        }


        m_nameTxt.alignment = message.IsSelf ? TextAnchor.MiddleRight : TextAnchor.MiddleLeft;
    }

    private void UpdatemsgTestClickEvent()
    {
        // Listeners are cleared for every type so that reused list items neither stack click
        // handlers nor keep a share's handler for another type.
        m_msgTxtClickable.OnClick.RemoveAllListeners();
        if (message.Type == ChatMessageType.LegionChat_Share)
        {
            m_msgTxtClickable.OnClick.AddListener(Onclick_ShareMsgText);
        }
    }

    /// <summary>
    /// Returns the same RectTransform as GetRectTransform.
    /// </summary>
    public RectTransform GetMyRectTransform()
    {
        return (this.transform as RectTransform);
    }

    public void SetLoopItemData(object data)
    {
        // The as-cast yields null when the data is not a ChatMessage.
        message = data as ChatMessage;
        UpdateDisplay();
    }

    public void SetData(ChatMessage data)
    {
        message = data;
        UpdateDisplay();
    }

    //翻译
    void Onclick_Translate()
    {
        // The translation request targets the device's system language.
        LanguageTranslate.Instance.ChatTranslate(message, Application.systemLanguage);
    }

    public void Onclick_Head()
    {
        // Opens the player info window for the sender's PlayerID.
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapPlayerInfoWindow, message.PlayerID);
    }

    //分享消息被点击
    void Onclick_ShareMsgText()
    {
        // Logs the share's target coordinates before moving the map there.
        Debug.LogFormat("分享消息的点击事件,X:{0},Y:{1}", message.ShareTargetX, message.ShareTargetY);
        var selfLegion = Player.Instance.LegionMgr.Self;
        // The map is entered at the shared coordinates without a hint, then all windows are
        // closed so the map is visible.
        MapManager.Instance.EnterMap(message.ShareTargetX, message.ShareTargetY, false);
        UIManager.Instance.CloseAllWindows();
    }
}

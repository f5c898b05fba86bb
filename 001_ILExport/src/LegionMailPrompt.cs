/*
 * Prompt for writing a group mail to the legion. Typed text is capped at LegionMailMaxLength and
 * shown with a live count. The send button sends only non-empty text, and only when the player's
 * post has the GroupMail jurisdiction bit. A mask is shown while the request runs; the reply hides
 * it and closes the prompt on success.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using UnityEngine.EventSystems;

public class LegionMailPrompt : UIPrompt, IPointerClickHandler
{
    [SerializeField]
    protected Text _uiCharCount;
    [SerializeField]
    protected Text _uiTitle;
    [SerializeField]
    protected InputField _uiInput;
    [SerializeField]
    protected UIButton _uiSandButton;

    protected override void Awake()
    {
        base.Awake();
        _uiTitle.text = Language.Trans("##LegionMail_Title");

        _uiInput.onValueChanged.AddListener(OnTextChanged);
        _uiInput.onValidateInput = ValidateInput;
    }

    protected void Start()
    {
        OnTextChanged("");
    }

    public void OnClickSandButton()
    {
        string content = _uiInput.text;
        if (string.IsNullOrEmpty(content))
            return;

        long jurisdiction = Player.Instance.LegionMgr.Self.SelfMemberInfo.Post.Jurisdiction;
        // Bitwise test of the post's jurisdiction flags; a zero result means the post lacks the
        // GroupMail right, and the click does nothing.
        if ((jurisdiction & (long)LegionJurisdiction.Value.GroupMail) > 0)
        {
            UIManager.Instance.ShowMask(null, 60);
            new RqtLegionMailSend(content).Exec();
        }
    }

    protected void OnTextChanged(string text)
    {
        int count = NameUtils.GetLength(ref text);
        _uiCharCount.text = Language.Trans("##LegionMail_CharCount", count, LegionCfg.LegionMailMaxLength);
    }

    /// <summary>
    /// Returning (char)0 rejects the typed character, so once the text reaches the maximum length
    /// nothing more can be typed.
    /// </summary>
    protected char ValidateInput(string text, int pos, char ch)
    {
        int count = NameUtils.GetLength(ref text);
        if (count < LegionCfg.LegionMailMaxLength)
        {
            return ch;
        }
        else
            return (char)0;
    }

    public static void Show()
    {
        UIPrompt.Show("UPrefabs/Window/Legion/LegionMail/LegionMailPrompt.prefab");
    }
    #region 网络回调
    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        RqtLegionMailSend rqtLegionMailSend = requester as RqtLegionMailSend;
        if (rqtLegionMailSend != null)
        {
            UIManager.Instance.HideMask();

            // A null response is treated as success; any response object means failure.
            if (response == null)
            {
                TipsCoontrol.Show(Language.Trans("##LegionMail_SendSucc"), TipType.Prompt);

                Close();
            }
            else
            {
                TipsCoontrol.Show(Language.Trans("##LegionMail_SendFail"), TipType.Prompt);
            }
        }
    }
    #endregion
    public void OnPointerClick(PointerEventData eventData)
    {
        // Only clicks that land on the prompt's own root object close it; clicks on child elements
        // leave it open.
        if (eventData.pointerEnter == gameObject)
        {
            Close();
        }
    }
}

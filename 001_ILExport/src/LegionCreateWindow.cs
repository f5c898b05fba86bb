/*
 * Runs the legion creation window. Start shows a random flag and placeholder hints built from the
 * LegionCfg length limits. It also sets per-character filters and change listeners on the name and
 * short-name inputs. Each edit re-runs both name checks into _errList, which sets the hint text
 * and turns the create button on or off. The create click checks gold before sending
 * RqtCreateLegion, and a reply with error code 0 closes this window and opens the legion window.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class LegionCreateWindow : UIWindow
{
    [SerializeField]
    protected LegionFlagView _uiLegionFlag;

    [SerializeField]
    protected Text _uiNamePlaceholder;

    [SerializeField]
    protected InputField _uiNameInput;

    [SerializeField]
    protected Text _uiShortNamePlaceholder;

    [SerializeField]
    protected InputField _uiShortNameInput;

    [SerializeField]
    protected Text _uiNameComment;

    [SerializeField]
    protected UIImage _uiCreateButton;

    [SerializeField]
    protected RichText _uiCreateButtonCaption;

    #region 方法
    protected override void Awake()
    {
        base.Awake();
        // The back button only closes this window and sends no request.
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        base.Start();
        // Start sets a random flag code, so creation never begins without a flag even if the
        // player never opens the flag editor.
        _uiLegionFlag.Data = LegionFlagUtils.GetRandom();
        _uiNamePlaceholder.text = Language.Trans("##LegionCreate_NamePlaceHolder", LegionCfg.LegionNameMinLength, LegionCfg.LegionNameMaxLength);
        // When min and max are equal, the placeholder takes a single length, e.g. min 4 and max 4
        // show one "4" instead of a range.
        if (LegionCfg.LegionShortNameMinLength == LegionCfg.LegionShortNameMaxLength)
        {
            _uiShortNamePlaceholder.text = Language.Trans("##LegionCreate_ShortNamePlaceHorlder_Same", LegionCfg.LegionShortNameMinLength);
        }
        else
        {
            _uiShortNamePlaceholder.text = Language.Trans("##LegionCreate_ShortNamePlaceHorlder", LegionCfg.LegionShortNameMinLength, LegionCfg.LegionShortNameMaxLength);
        }
        // Unity calls this for each typed character, and returning '\0' drops that character, so
        // bad characters never reach the text.
        _uiNameInput.onValidateInput = ValidateName;
        _uiNameInput.onValueChanged.AddListener(OnInputValueChange);
        _uiShortNameInput.onValidateInput = ValidateShortName;
        _uiShortNameInput.onValueChanged.AddListener(OnInputValueChange);
        _uiCreateButtonCaption.text = Language.Trans("##LegionCreate_CreateButtonCaption", LegionCfg.LegionGoldCostForCreate);
        // With both fields still empty this shows the rule hint and greys out the button, so the
        // button starts disabled.
        OnInputValueChange(null);
    }

    // 响应事件-建帮旗帜调整
    public void OnClickModifyFlagButton()
    {
        // The editor starts from the current flag code and reports its result through
        // OnFlagChanged.
        LegionFlagEditPrompt.Show(_uiLegionFlag.Data, OnFlagChanged);
    }

    protected void OnFlagChanged(int flagCode)
    {
        // A code of 0 leaves the current flag in place, so it acts as "no change".
        if (flagCode != 0)
            _uiLegionFlag.Data = flagCode;
    }

    // 响应事件-建帮按钮点击
    public void OnClickCreateButton()
    {
        // Gold is checked here before any request. The names are sent as typed, since the button
        // is only clickable after OnInputValueChange has passed them.
        if (Player.Instance.Gold < LegionCfg.LegionGoldCostForCreate)
        {
            TipsCoontrol.Show(Language.Trans("##LegionCreate_GoldNotEnough"), TipType.TWO);
        }
        else
            new RqtCreateLegion(_uiNameInput.text, _uiShortNameInput.text, _uiLegionFlag.Data).Exec();
    }

    // 响应事件-输入框输入变化
    protected void OnInputValueChange(string text)
    {
        var isPass = false;
        var l = _uiNameInput.text;
        var sl = _uiShortNameInput.text;
        // The text argument is ignored and both fields are read directly, so one handler serves
        // both inputs. If both are empty, only the rule hint shows and isPass stays false.
        if (string.IsNullOrEmpty(l) && string.IsNullOrEmpty(sl))
        {
            _uiNameComment.text = Language.Trans("##LegionCreate_NameRuleComment");
        }
        else
        {
            // The shared list is cleared first so errors from the previous edit don't pile up.
            _errList.Clear();
            VerificationName(_uiNameInput.text, ref _errList);
            VerificationShortName(_uiShortNameInput.text, ref _errList);
            if (_errList.Count > 0)
            {
                // Errors "A" and "B" become "A" + split char + "B" + end char.
                _uiNameComment.text = string.Join(Language.Trans("##LegionCreate_ErrMessageSplitChar"), _errList.ToArray()) + Language.Trans("##LegionCreate_ErrMessageEndChar");
            }
            else
            {
                _uiNameComment.text = "";
                isPass = true;
            }
        }
        if (isPass)
        {
            // Greying alone would still let clicks through, so raycastTarget is also switched to
            // block or allow clicks.
            _uiCreateButton.SetGray(false, true);
            _uiCreateButton.raycastTarget = true;
        }
        else
        {
            _uiCreateButton.SetGray(true, true);
            _uiCreateButton.raycastTarget = false;
        }
    }

    protected char ValidateName(string text, int pos, char ch)
    {
        // The length is measured on the text before the new character. At max 12 with 12 counted,
        // every character is refused. char.IsLetterOrDigit also admits non-ASCII letters.
        if (NameUtils.GetLength(ref text) < LegionCfg.LegionNameMaxLength)
        {
            if (char.IsLetterOrDigit(ch))
            {
                return ch;
            }
        }
        return '\0';
    }

    protected char ValidateShortName(string text, int pos, char ch)
    {
        // Unlike the full name, only ASCII A–Z, a–z and 0–9 pass, under the same length limit.
        if (NameUtils.GetLength(ref text) < LegionCfg.LegionShortNameMaxLength)
        {
            if (ch >= 'A' && ch <= 'Z')
            {
                return ch;
            }
            if (ch >= 'a' && ch <= 'z')
            {
                return ch;
            }
            if (ch >= '0' && ch <= '9')
            {
                return ch;
            }
        }
        return '\0';
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        base.HandlerNetWorkCmd(requester, response);
        if (requester is RqtCreateLegion)
        {
            // The response is cast to MyErrResponse, and only error code 0 counts as success.
            // Other codes leave the window open.
            if ((response as MyErrResponse).ErrCode == 0)
            {
                Close();
                UIManager.Instance.ShowWindow(WINDOW_DEF.LegionWindow);
            }
        }
    }
    #endregion

    /// <summary>
    /// This one reusable buffer collects the name-check messages for each edit.
    /// </summary>
    protected List<string> _errList = new List<string>();
}

/*
 * Lets a legion member view and edit the legion introduction, which is limited in length and gated
 * by the ChangeNotice permission bit. Also defines LegionInvitationInfo, which reads an invitation
 * record from a ByteArray. The prompt fills the input from the player's own legion in Start, sends
 * RqtChangeLegionIntroduction on save under a UI mask, and closes when HandlerNetWorkCmd reports
 * success. OnEnable and OnDisable both call CheckedLegionIntroduction on the player's legion, and
 * the Legion_ModifyIntroduction command reloads the text.
 */
using Core;
using Lang = Core.Language;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LegionIntroductionPrompt : UIPrompt, IPointerClickHandler
{
    [SerializeField]
    protected Text _uiCharCount;
    [SerializeField]
    protected InputField _uiInput;
    
    [SerializeField]
    protected UIButton _uiSaveButton;

    protected override void Awake()
    {
        base.Awake();
        this.RegistCmd("Legion_ModifyIntroduction");
        _uiInput.onValueChanged.AddListener(OnTextChanged);
        // onValidateInput filters each typed character, which lets ValidateInput enforce the
        // length cap before the text changes.
        _uiInput.onValidateInput = ValidateInput;
    }

    private void OnEnable()
    {
        var legionSelf = Player.Instance.LegionMgr.Self;
        legionSelf.CheckedLegionIntroduction();
    }

    protected void Start()
    {
        // Sets the counter for empty text before the saved introduction is loaded into the input.
        OnTextChanged("");

        var legionSelf = Player.Instance.LegionMgr.Self;
        _uiInput.text = legionSelf.Introduction;
        var jurisdiction = Player.Instance.LegionMgr.Self.SelfMemberInfo.Post.Jurisdiction;
        // Jurisdiction is a bit mask. Without the ChangeNotice bit, the save button is grayed and
        // disabled.
        bool isGray = !((jurisdiction & (long)LegionJurisdiction.Value.ChangeNotice) > 0);
        _uiSaveButton.SetGray(isGray);
        _uiSaveButton.interactable = !isGray;
    }

    private void OnDisable()
    {
        var legionSelf = Player.Instance.LegionMgr.Self;
        legionSelf.CheckedLegionIntroduction();
    }

    public void OnClick_Out()
    {
        Destroy(gameObject);
    }

    public void OnClickSaveButton()
    {
        var jurisdiction = Player.Instance.LegionMgr.Self.SelfMemberInfo.Post.Jurisdiction;
        // Permission is checked again here. Without it, the button only destroys the prompt and
        // sends nothing.
        if ((jurisdiction & (long)LegionJurisdiction.Value.ChangeNotice) > 0)
        {
            var introduction = _uiInput.text;
            UIManager.Instance.ShowMask(null, 60);
            new RqtChangeLegionIntroduction(introduction).Exec();
        }
        else
        {
            OnClick_Out();
        }
    }

    protected void OnTextChanged(string text)
    {
        var length = NameUtils.GetLength(ref text);
        _uiCharCount.text = Lang.Trans("##LegionIntroduction_CharCount", length, LegionCfg.LegionIntroductionMaxLength);
    }

    protected char ValidateInput(string text, int pos, char ch)
    {
        // Length is measured before ch is added, as counted by NameUtils.GetLength, so at the cap
        // minus one, one more character is accepted. With a cap of 100 and a length of 100, '\0'
        // is returned, which the InputField treats as rejecting the character.
        int length = NameUtils.GetLength(ref text);
        if (length < LegionCfg.LegionIntroductionMaxLength)
        {
            return ch;
        }
        return '\0';
    }

    public static void Show()
    {
        UIPrompt.Show("UPrefabs/Window/Legion/LegionIntroduction/LegionIntroductionPrompt.prefab");
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Legion_ModifyIntroduction")
        {
            _uiInput.text = Player.Instance.LegionMgr.Self.Introduction;
        }
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if (requester is RqtChangeLegionIntroduction)
        {
            UIManager.Instance.HideMask();
            // A null response means success and the prompt closes. Otherwise it stays open with
            // the text kept, so the save can be tried again.
            if (response == null)
            {
                TipsCoontrol.Show(Lang.Trans("##Public_ModifySucc"), 24);
                Close();
            }
            else
            {
                TipsCoontrol.Show(Lang.Trans("##Public_ModifyFail"), 24);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.pointerEnter == this.gameObject)
            Close();
    }
}


/// <summary>
/// Fields are read in a fixed order, so ReadInitInfo must match the layout of the incoming data. It
/// returns this so it can be chained after construction.
/// </summary>
public class LegionInvitationInfo
{
    public int LegionId { get; private set; }
    public string LegionShortName { get; private set; }
    public string LegionName { get; private set; }
    public int LegionMarshalId { get; private set; }
    public string LegionMarshalHead { get; private set; }
    public string LegionMarshalName { get; private set; }
    public LegionInvitationInfo ReadInitInfo(ByteArray data)
    {
        LegionId = data.ReadInt32();
        LegionShortName = data.ReadUTF8();
        LegionName = data.ReadUTF8();
        LegionMarshalId = data.ReadInt32();
        LegionMarshalHead = data.ReadUTF8();
        LegionMarshalName = data.ReadUTF8();
        return this;
    }
}

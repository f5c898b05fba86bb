/*
 * Rename prompt that checks the typed name against the configured minimum and maximum lengths and
 * requires at least one rename prop before enabling confirm. VerificationConditions recomputes the
 * whole state. It runs on Start, on every text change and on the prop update and removal commands
 * registered in Awake, so the button follows both the input and the inventory. Confirm disables
 * the button and sends the rename request. A reply code of 0 shows a tip and closes the prompt;
 * any other code restores the button.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class ModifyNamePrompt : UIPrompt
{
    [SerializeField]
    protected InputField _uiNameInput;
    [SerializeField]
    protected Image _uiResultState;
    [SerializeField]
    protected Text _uiInputTip;
    [SerializeField]
    protected Image _uiModifyNameItemIcon;
    [SerializeField]
    protected Text _uiModifyNameItemRemainingCount;
    [SerializeField]
    protected Text _uiModeyNameItemDes;
    [SerializeField]
    protected Core.UIButton _uiConfirmButton;
    [SerializeField]
    protected Core.UIButton _uiCancelButton;
    protected override void Awake()
    {
        base.Awake();
        // Prop changes are subscribed so that the remaining rename item count is checked again
        // while the prompt stays open.
        this.RegistCmd("Prop_Update", false);
        this.RegistCmd("Prop_Remove", false);
    }
    protected void Start() {
        _uiInputTip.text = Core.Language.Trans("##ModifyName_Tip", AppCfg.PlayerNameMinLength, AppCfg.PlayerNameMaxLength);
        // The prop's icon and description are set only once here; later calls to
        // VerificationConditions refresh only its name and count text.
        Prop modiyPropten = Player.Instance.PropMgr.GetProp(AppCfg.ModifyNamePropSid);
        if (modiyPropten.icon != null) {
            _uiModifyNameItemIcon.sprite =ResourceManager.Instance.GetAsset<Sprite>(modiyPropten.icon);
        }
        _uiModeyNameItemDes.text = modiyPropten.Desc;
        // onValidateInput runs on each typed character before it is inserted, so ValidateName
        // filters input as it is entered.
        _uiNameInput.onValidateInput = ValidateName;
        _uiNameInput.onValueChanged.AddListener(OnInputValueChange);
        _uiNameInput.onEndEdit.AddListener(OnInputeEditorEnd);
        VerificationConditions();
    }

    protected char ValidateName(string text, int pos, char ch)
    {
        // The length is measured before the new character is added. With a maximum of 12, text
        // that measures 11 still accepts one more letter or digit, and text that measures 12
        // rejects everything. Returning '\0' makes the InputField drop the character.
        if (NameUtils.GetLength(ref text) < AppCfg.PlayerNameMaxLength)
        {
            if (char.IsLetterOrDigit(ch))
            {
                return ch;
            }
        }
        return '\0';
    }

    protected void OnInputValueChange(string text)
    {
        VerificationConditions();
    }
    protected void OnInputeEditorEnd(string text)
    {
    }

    protected void VerificationConditions() {
        bool canSumbit = true;
        var name=_uiNameInput.text;
        // Empty or whitespace-only text hides the tick/cross icon completely instead of showing it
        // as wrong, and it still blocks submitting.
        if (name == null|| name.Trim()=="")
        {
            _uiResultState.gameObject.SetActive(false);
            canSumbit = false;
        }
        else {
            _uiResultState.gameObject.SetActive(true);
            int length= NameUtils.GetLength(ref name);
            // Both bounds are inclusive, so a name exactly at the minimum or maximum length shows
            // the right icon.
            if (length < AppCfg.PlayerNameMinLength || length > AppCfg.PlayerNameMaxLength)
            {
                _uiResultState.sprite =ResourceManager.Instance.GetAsset<Sprite>("pb_Result_Wrong");
                canSumbit = false;
            }
            else {
                _uiResultState.sprite = ResourceManager.Instance.GetAsset<Sprite>("pb_Result_Right");
            }
        }
        Prop modiyPropten = Player.Instance.PropMgr.GetProp(AppCfg.ModifyNamePropSid);
        // A count of 0 or less blocks submitting even when the name is valid, and it switches to
        // the "_Wrong" text key.
        if (!(modiyPropten.Count > 0))
        {
            _uiModifyNameItemRemainingCount.text = Core.Language.Trans("##ModifyName_ItemRemainingCount_Wrong",modiyPropten.Name,modiyPropten.Count);
            canSumbit = false;
        }
        else {
            _uiModifyNameItemRemainingCount.text = Core.Language.Trans("##ModifyName_ItemRemainingCount", modiyPropten.Name, modiyPropten.Count);
        }
        if (canSumbit)
        {
            _uiConfirmButton.SetGray(false, false);
            _uiConfirmButton.enabled = true;
        }
        else {
            _uiConfirmButton.SetGray(true, false);
            _uiConfirmButton.enabled = false;
        }
    }
    public void OnClickConfirmButton() {
        // The button is disabled before the request goes out so the name cannot be sent twice;
        // HandlerNetWorkCmd enables it again on a nonzero code.
        _uiConfirmButton.SetGray(true, false);
        _uiConfirmButton.enabled = false;
        new RqtChangePlayerName(_uiNameInput.text).Exec();
    }
    
    public void OnClickCancelButton() {
        Close();
    }

    public static void Show()
    {
        Show("UPrefabs/Window/PlayerInfo/ModifyNamePrompt.prefab");
    }




    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd.Equals("Prop_Update"))
        {
            VerificationConditions();
        }
        else if (cmd.Equals("Prop_Remove"))
        {
            VerificationConditions();
        }
    }
    public override void HandlerNetWorkCmd(MyNetRequester requester, Core.INetResponse response)
    {
        if (requester is RqtChangePlayerName) {
            // Success is judged by the requester's Code of 0, not by the response object.
            if (requester.Code == 0)
            {
                TipsCoontrol.Show(Core.Language.Trans("##Public_ModifySucc"), 24);
                Close();
            }
            else {
                _uiConfirmButton.SetGray(false, false);
                _uiConfirmButton.enabled = transform;
            }
        }
    }
}

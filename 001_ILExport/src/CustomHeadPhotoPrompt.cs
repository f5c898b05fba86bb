/*
 * A prompt for building a custom head photo, where head, frame and decoration each come from a
 * select panel. A change in any panel calls UpdateState, which redraws the preview and the names.
 * Saving encodes the three IDs into one string and sends it only if it differs from the player's
 * current head photo. The save button stays grey and disabled until HandlerNetWorkCmd gets the
 * reply. The frame and decoration panels and their names are hidden at start, so only the head
 * choice is shown.
 */
using System.Collections;
using System.Collections.Generic;
using Core;
using UnityEngine;
using UnityEngine.UI;

public class CustomHeadPhotoPrompt : UIPrompt {
    [SerializeField]
    protected PlayerHeadPhoto _uiHeadPreview;
    [SerializeField]
    protected Text _uiHeadName;
    [SerializeField]
    protected Text _uiFrameNameCaption;
    [SerializeField]
    protected Text _uiFrameName;
    [SerializeField]
    protected Text _uiDecorationNameCaption;
    [SerializeField]
    protected Text _uiDecorationName;
    [SerializeField]
    protected HeadPhotoSelectPanel _uiHeadPanel;
    [SerializeField]
    protected HeadFrameSelectPanel _uiFramePanel;
    [SerializeField]
    protected HeadDecorationSelectPanel _uiDecorationPanel;
    [SerializeField]
    protected RectTransform _uiVBox;
    [SerializeField]
    protected UIButton _uiSaveButton;

    protected void Start() {
        _uiHeadPanel.OnChangedHeadID = OnChangedHeadID;
        _uiFramePanel.OnChangedFrameID = OnChangedFrameID;
        _uiDecorationPanel.OnChangedDecorationID = OnChangedDecorationID;

        _uiFrameNameCaption?.gameObject.SetActive(false);
        _uiFrameName.gameObject.SetActive(false);
        _uiFramePanel.gameObject.SetActive(false);

        _uiDecorationNameCaption?.gameObject.SetActive(false);
        _uiDecorationName.gameObject.SetActive(false);
        _uiDecorationPanel.gameObject.SetActive(false);

        // UpdateSize waits one frame before marking _uiVBox for rebuild, so layout runs after this
        // frame's changes.
        StartCoroutine(UpdateSize());
        UpdateState();
    }

    protected void UpdateState() {
        var head = _uiHeadPanel.HeadID;
        var frame = _uiFramePanel.FrameID;
        var decoration = _uiDecorationPanel.DecorationID;
        // The preview gets the same encoded string that saving sends, along with the player's user
        // ID, so it shows what would be stored.
        _uiHeadPreview.SetData(HeadPhotoUtils.EncodeHeadPhotoString(head, frame, decoration), Player.Instance.UserID);
        var headConfig = BaseConfig<HeadPhoto, HeadPhotoFactory>.GetConfig(head);
        var frameConfig = BaseConfig<HeadDecoration, HeadDecorationFactory>.GetConfig(frame);
        var decorationConfig = BaseConfig<HeadDecoration, HeadDecorationFactory>.GetConfig(decoration);
        _uiHeadName.text = headConfig.Name;
        _uiFrameName.text = frameConfig.Name;
        _uiDecorationName.text = decorationConfig.Name;
    }

    public void OnClickHelpButton() {
        var data = new PromtInfo();
        data.text = Language.Trans("##CustomHeadPhoto_Help");
        data.buttonStatus = 1;
        PromptPop.Show(data);
    }

    public void OnClickSaveButton() {
        var head = _uiHeadPanel.HeadID;
        var frame = _uiFramePanel.FrameID;
        var decoration = _uiDecorationPanel.DecorationID;
        var str = HeadPhotoUtils.EncodeHeadPhotoString(head, frame, decoration);
        // An unchanged choice sends nothing and leaves the button enabled.
        if (str != Player.Instance.HeadPhoto) {
            _uiSaveButton.SetGray(true, true);
            _uiSaveButton.enabled = false;
            new RqtChangePlayerHeadPhoto(str).Exec();
        }
    }

    protected void OnChangedHeadID() {
        UpdateState();
    }
    protected void OnChangedFrameID() {
        UpdateState();
    }
    protected void OnChangedDecorationID() {
        UpdateState();
    }

    protected IEnumerator UpdateSize() {
        yield return null;
        LayoutRebuilder.MarkLayoutForRebuild(_uiVBox);
    }

    public static void Show() {
        UIPrompt.Show("UPrefabs/Window/PlayerInfo/HeadPhotoSet/CustomHeadPhotoPrompt.prefab");
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response) {
        if (requester is RqtChangePlayerHeadPhoto) {
            // A null response means success: the prompt closes and a success tip is shown.
            if (response == null) {
                Close();
                TipsCoontrol.Show(Language.Trans("##CustomHeadPhoto_ModifySucc"), 24);
            } else {
                var error = response as MyErrResponse;
                // Error code 55 gets its own message and any other error gets a generic one; in
                // both cases the save button is re-enabled so the player can try again.
                if (error.ErrCode == 55) {
                    TipsCoontrol.Show(Language.Trans("##CustomHeadPhoto_ModifyTooFrequent"), 24);
                } else {
                    TipsCoontrol.Show(Language.Trans("##HeadPhoto_CustomError"), 24);
                }
                _uiSaveButton.SetGray(false, true);
                _uiSaveButton.enabled = true;
            }
        }
    }
}

/*
 * Shows one legion in the looping legion list and lets the player apply to join it or open its
 * details. The display uses the same Data-setter redraw as the other list rows, and also picks the
 * apply button's caption by RecruitState. Clicking apply sends a join request. The reply comes
 * back through HandlerNetWorkCmd, which shows a tip or changes the caption only if the reply is
 * for the legion this row still shows.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LegionItem : NetWorkCmdComponent, ILoopIItem
{
    [SerializeField]
    protected LegionFlagView _uiFlag;
    [SerializeField]
    protected Text _uiName;
    [SerializeField]
    protected UIButton _uiApplyButton;
    [SerializeField]
    protected UIButton _uiDetailButton;
    [SerializeField]
    protected Text _uiDevelopment;
    [SerializeField]
    protected Text _uiMemberCount;
    [SerializeField]
    protected Text _uiLanguage;
    [SerializeField]
    protected Text _uiLevel;
    [SerializeField]
    protected Text _uiDestroyNumber;

    protected Legion _data;
    public Legion Data
    {
        get { return _data; }
        set
        {
            if (value != _data)
            {
                _data = value;
                UpdateState();
            }
        }
    }


    protected void UpdateState()
    {
        _uiFlag.Data = _data.Flag;

        _uiName.text = Language.Trans("##LegionList_Name", _data.ShortName, _data.Name);

        _uiDevelopment.text = Number2StringUtils.Number2String(_data.Development);

        _uiMemberCount.text = Language.Trans("##LegionList_MemberCount", _data.MemberCount, _data.MemberMaxCount);

        _uiLanguage.text = BaseConfig<LanguageInfo, LanguageInfoFactory>.GetConfig((ushort)(_data.LangId == 0 ? 1 : _data.LangId)).Name;

        _uiLevel.text = Language.Trans("##LegionList_Level", _data.Level);

        _uiDestroyNumber.text = Number2StringUtils.Number2String(_data.DestroyNumber);

        // RecruitState 1 selects a different caption for the apply button; the same value later
        // chooses which success tip is shown.
        if (_data.RecruitState == 1)
            _uiApplyButton.gameObject.GetComponentInChildren<UIText>().text = Language.Trans("##14242");
        else
            _uiApplyButton.gameObject.GetComponentInChildren<UIText>().text = Language.Trans("##LegionList_ApplyButtonCaption");
    }

    public void OnClickApplyButton()
    {
        new RqtApplyJionLegion(_data.Id).Exec();
    }

    public void OnClickDetailButton()
    {
        LegionInfoPrompt.Show(_data);
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        RqtApplyJionLegion rqtApplyJionLegion = requester as RqtApplyJionLegion;
        // Other request types reaching this handler are ignored.
        if (rqtApplyJionLegion!= null)
        {
            // ErrCode is read from the response cast to MyErrResponse. Both branches below also
            // require the request's LegionID to match the legion this row currently shows, so a
            // row reused for another legion ignores the reply.
            MyErrResponse _ErrResponse = response as MyErrResponse;
            int legionID = rqtApplyJionLegion.LegionID;
            int errorCode = _ErrResponse.ErrCode;
            //成功
            if (errorCode == 0 && _data != null && legionID == _data.Id)
            {
                if(_data.RecruitState == 1)
                    TipsCoontrol.Show(Language.Trans("##14244"), TipType.Prompt);
                else
                    TipsCoontrol.Show(Language.Trans("##14243"), TipType.Prompt);
            }
            //已经申请过，不能再次申请
            if(errorCode == 60 && _data != null && legionID == _data.Id)
                _uiApplyButton.gameObject.GetComponentInChildren<UIText>().text = Language.Trans("##14245");
        }
    }

    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }

    public void SetLoopItemData(System.Object data)
    {
        this.Data = data as Legion;
    }
}

/*
 * Fills one row of a looping legion list from a Legion: flag, short and full name, development,
 * member count against maximum, language, level and destroy count. The list controller hands data
 * in through SetLoopItemData, and the Data setter redraws only when a different reference arrives.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.UI;

public class InvitationItem : MonoBehaviour, ILoopIItem
{
    [SerializeField]
    protected LegionFlagView _uiFlag;
    [SerializeField]
    protected Text _uiName;
    [SerializeField]
    protected UIButton _uiAcceptButton;
    [SerializeField]
    protected UIButton _uiRefuseButton;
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
            // This is a reference comparison, so assigning the same Legion object again does not
            // refresh, even if its fields have changed.
            if(value != _data)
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

        // A LangId of 0 is looked up as language 1, so a legion with no language set still gets a
        // config name.
        _uiLanguage.text = BaseConfig<LanguageInfo, LanguageInfoFactory>.GetConfig((ushort)(_data.LangId == 0 ? 1 : _data.LangId)).Name;

        _uiLevel.text = Language.Trans("##LegionList_Level", _data.Level);

        _uiDestroyNumber.text = Number2StringUtils.Number2String(_data.DestroyNumber);
    }

    public void OnClickAcceptButton()
    {
    }

    public void OnClickRefuseButton()
    {
    }

    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }

    /// <summary>
    /// The as cast turns any non-Legion value into null before it reaches the Data setter.
    /// </summary>
    public void SetLoopItemData(System.Object data)
    {
        this.Data = data as Legion;
    }
}

/*
 * Lists legions and lets the player search them by name. Start wires name validation and requests
 * the first list page. Replies arrive in HandlerNetWorkCmd and are rendered from
 * Player.Instance.LegionMgr's LegionList or SearchLegionList. A search with no results shows a tip
 * and falls back to the full list, and the search button is enabled only while the typed name is
 * within the configured length range.
 */
using Core;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LegionListPanel : NetWorkCmdComponent
{
    [SerializeField]
    protected LoopListController _uiItemContainer;
    [SerializeField]
    protected InputField _uiNameInput;
    [SerializeField]
    protected Text _uiNamePlaceholder;
    [SerializeField]
    protected UIButton _uiSearchButton;

    protected List<string> _errList = new List<string>();

    protected void Start()
    {
        _uiNamePlaceholder.text = Language.Trans("##LegionCreate_NamePlaceHolder", LegionCfg.LegionNameMinLength, LegionCfg.LegionNameMaxLength);

        _uiNameInput.onValidateInput = ValidateName;
        _uiNameInput.onValueChanged.AddListener(OnInputValueChange);

        _uiSearchButton.onClick.AddListener(Onclick_SearchBtn);

        // Run once with the empty input so the search button starts greyed and unclickable.
        OnInputValueChange(null);

        new RqtGetLegionList(0, 20).Exec();
    }

    void UpdateLegionItem()
    {
        _uiItemContainer.SetDatas(null);

        List<Legion> list = Player.Instance.LegionMgr.LegionList;

        _uiItemContainer.SetDatas(list);
    }

    void UpdateSearchLegionItem()
    {
        _uiItemContainer.SetDatas(null);

        List<Legion> list = Player.Instance.LegionMgr.SearchLegionList;

        if (list.Count > 0)
            _uiItemContainer.SetDatas(list);
        else
        {
            TipsCoontrol.Show(Language.Trans("##14317"), TipType.Prompt);

            UpdateLegionItem();
        }
    }

    private void Onclick_SearchBtn()
    {
        string name = _uiNameInput.text;
        Debug.LogFormat("查找内容：{0}", name);

        new RqtSearchLegion(name, 0, 20).Exec();
    }

    public override void HandlerNetWorkCmd(MyNetRequester requester, INetResponse response)
    {
        if ((requester as RqtGetLegionList) != null)
            UpdateLegionItem();
        else if ((requester as RqtSearchLegion) != null)
            UpdateSearchLegionItem();
    }

    #region 输入监听
    protected void OnInputValueChange(string text)
    {
        bool result = false;

        string name = _uiNameInput.text;
        if (!string.IsNullOrEmpty(name))
            result = VerificationName(_uiNameInput.text);

        // Grey state and raycast are set together, so a greyed button also ignores clicks.
        _uiSearchButton.SetGray(!result, true);
        _uiSearchButton.GetComponent<Image>().raycastTarget = result;
    }

    /// <summary>
    /// Accepts lengths from LegionNameMinLength to LegionNameMaxLength inclusive, as measured by
    /// NameUtils.GetLength. For example, with a range of 2 to 8, a length of 8 passes and 9 fails.
    /// </summary>
    protected bool VerificationName(string text)
    {
        bool result = true;

        int len = NameUtils.GetLength(ref text);

        if (len < LegionCfg.LegionNameMinLength)
        {
            result = false;
        }
        else if (len > LegionCfg.LegionNameMaxLength)
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Unity calls this for each typed character, and returning (char)0 drops it. Only letters and
    /// digits are let through, and only while the current text measures below the maximum, so input
    /// stops at that length.
    /// </summary>
    protected char ValidateName(string text, int pos, char ch)
    {
        if (NameUtils.GetLength(ref text) < LegionCfg.LegionNameMaxLength)
        {
            if (char.IsLetterOrDigit(ch))
            {
                return ch;
            }
        }

        return (char)0;
    }
    #endregion
}

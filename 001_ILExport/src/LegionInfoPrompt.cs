/*
 * A read-only prompt that shows a legion's flag, development, commander, level, member count,
 * language and introduction. Show instantiates the prefab and assigns Data, whose setter refreshes
 * the display every time, even for the same object. The two buttons close the prompt and open
 * either the statistics window with the legion ID or the member window with the whole Legion.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

public class LegionInfoPrompt : UIPrompt
{
    [SerializeField]
    protected LegionFlagView _uiFlag;
    [SerializeField]
    protected Text _uiDevelopment;
    [SerializeField]
    protected Text _uiCommander;
    [SerializeField]
    protected Text _uiLevel;
    [SerializeField]
    protected Text _uiMemberCount;
    [SerializeField]
    protected Text _uiLanguage;
    [SerializeField]
    protected Text _uiIntroduction;

    protected Legion _data;
    public Legion Data
    {
        get { return _data; }
        set
        {
            _data = value;
            UpdateState();
        }
    }


    protected void UpdateState()
    {
        // Passing the packed flag to LegionFlagView decodes it there; a flag of 0 shows that
        // view's default images.
        _uiFlag.Data = _data.Flag;
        _uiDevelopment.text = Number2StringUtils.Number2String(_data.Development);
        _uiCommander.text = _data.CommanderName;
        _uiLevel.text = Language.Trans("##Public_Level", _data.Level);
        _uiMemberCount.text = Language.Trans("##Legion_MemberCount", _data.MemberCount, _data.MemberMaxCount);
        // A LangId of 0 is treated as unset and shown as language config 1.
        _uiLanguage.text = BaseConfig<LanguageInfo, LanguageInfoFactory>.GetConfig(_data.LangId != 0 ? _data.LangId : (ushort)1).Name;
        _uiIntroduction.text = _data.Introduction;
    }

    public void OnClickStatisticsButton()
    {
        Close();
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionStatisticsWindow, _data.Id);
    }

    public void OnClickMemberButton()
    {
        Close();
        UIManager.Instance.ShowWindow(WINDOW_DEF.LegionMemberWindow, _data);
    }

    public static void Show(Legion data)
    {
        var goPrompt = UIPrompt.Show("UPrefabs/Window/Legion/LegionInfo/LegionInfoPrompt.prefab");
        var wPrompt = goPrompt.GetComponent<LegionInfoPrompt>();
        wPrompt.Data = data;
    }
}

/*
 * Fills one volunteer help entry from the TimeHelpInfo assigned to Data, and sends a help request
 * for its queue when the button is clicked; each assignment redraws the entry.
 */
using UnityEngine;
using System;
using Core;
using UnityEngine.UI;

/// <summary>
/// 军团界面-志愿互助-互助项目实例
/// </summary>
public class LegionTimeHelpItem : MonoBehaviour
{
    [SerializeField]
    protected Text _uiPlayerName;
    [SerializeField]
    protected Text _uiHelpCount;
    [SerializeField]
    protected Text _uiExplain;
    [SerializeField]
    protected ProgressBar _uiHelpProgressBar;
    [SerializeField]
    protected UIButton _uiHelpButton;

    protected TimeHelpInfo _data;
    public TimeHelpInfo Data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
            // Setting Data is the only trigger for a redraw, so assigning the same object again
            // refreshes the entry.
            UpdateState();
        }
    }

    protected void Start()
    {
        _uiHelpButton.onClick.AddListener(OnClickHelpButton);
    }

    protected void UpdateState()
    {
        _uiPlayerName.text = Language.Trans("##LegionTimeHelp_PlayerName", Player.Instance.LegionMgr.Self.ShortName, _data.PlayerName);
        _uiHelpCount.text = Language.Trans("##LegionTimeHelp_HelpCount", _data.HelpedCount, _data.NeedHelpCount);
        // Progress is the helped fraction: 3 of 5 gives 0.6.
        _uiHelpProgressBar.Percent = (float)_data.HelpedCount / _data.NeedHelpCount;

        // Any type other than Building is looked up as a technology config by the same Sid.
        if (_data.Type == TimeHelpInfo.TimeHelpType.Building)
        {
            _uiExplain.text = Language.Trans("##LegionTimeHelp_ItemExplain_Building", _data.Level, BaseConfig<Building, BuildingFactory>.GetConfig(_data.Sid).Name);
        }
        else
        {
            _uiExplain.text = Language.Trans("##LegionTimeHelp_ItemExplain_Tech", _data.Level, BaseConfig<Technology, TechnologyFactory>.GetConfig(_data.Sid).Name);
        }

        // The help button is hidden on the player's own requests.
        _uiHelpButton.gameObject.SetActive(_data.PlayerID != Player.Instance.UserID);
    }

    #region 点击事件处理
    public void OnClickHelpButton()
    {
        // Only the queue id is sent; the entry itself is not updated here.
        new RqtDoTimeHelp(_data.QueueID).Exec();
    }
    #endregion 点击事件处理
}

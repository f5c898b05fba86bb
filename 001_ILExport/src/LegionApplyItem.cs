/*
 * Shows one pending request to join the player's legion. Assigning Data fills the head photo,
 * name, apply interval and development value. The buttons send a pass or refuse request, or open
 * the player info window, each keyed by the applicant's PlayerID.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegionApplyItem : MonoBehaviour
{
    [SerializeField]
    protected PlayerHeadPhoto _uiplayerHead;

    [SerializeField]
    protected Text _uiPlayerName;

    [SerializeField]
    protected Text _uiApplyTime;

    [SerializeField]
    protected Text _uiDevelopment;

    protected LegionApply _data;
    public LegionApply Data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
            // Every assignment redraws at once, so Data must not be null here.
            UpdateState();
        }
    }

    protected void UpdateState()
    {
        _uiplayerHead.SetData(_data.PlayerHead, _data.PlayerID);
        _uiPlayerName.text = _data.PlayerName;
        _uiApplyTime.text =  TimeUtils.ToCurrentInterval(_data.ApplyTime);
        _uiDevelopment.text = Number2StringUtils.Number2String(_data.Development);
    }

    public void OnClickPassButton()
    {
        new RqtApplyJionLegionPass(_data.PlayerID).Exec();
    }

    public void OnClickRufseButton()
    {
        new RqtApplyJionLegionRufse(_data.PlayerID).Exec();
    }
    public void OnClickPlayerHead()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapPlayerInfoWindow, _data.PlayerID);
    }
}

/*
 * Renders one legion member as a row for choosing whom to appoint. Assigning Data fills in the
 * head photo, the name with post, the last-online interval and development, and the appointment
 * button hands the member back through _OnSelected. LegionBuf must be assigned before Data,
 * because only the Data setter redraws.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AssignMemberItem : MonoBehaviour
{
    [SerializeField]
    protected PlayerHeadPhoto _uiHead;
    [SerializeField]
    protected Text _uiPlayerName;
    [SerializeField]
    protected Text _uiLastOnlineTime;
    [SerializeField]
    protected Text _uiDevelopment;
    [SerializeField]
    protected UIButton _appointment;

    /// <summary>
    /// Receives the current member when the appointment button is clicked; while it is unset the
    /// click does nothing.
    /// </summary>
    public Action<LegionMember> _OnSelected;
    private List<LegionBuffData> legionBuf;

    public List<LegionBuffData> LegionBuf
    {
        get { return legionBuf; }
        set
        {
            legionBuf = value;
        }
    }

    protected LegionMember _data;
    public LegionMember Data
    {
        get { return _data; }
        set
        {
            _data = value;
            UpdateState();
        }
    }

    /// <summary>
    /// Any buff entry whose MID equals this member's PlayerID greys the appointment button, stops
    /// it taking raycasts and swaps its caption; a null LegionBuf skips this check.
    /// </summary>
    protected virtual void UpdateState()
    {
        if (legionBuf != null)
        {
            foreach (LegionBuffData leginbuf in legionBuf)
            {
                if (leginbuf.MID == _data.PlayerID)
                {
                    _appointment.SetGray(true, true);
                    _appointment.GetComponent<Image>().raycastTarget = false;
                    _appointment.transform.Find("Text").GetComponent<Text>().text = Language.Trans("##10606");
                }
            }
        }
        _uiHead.SetData(_data.PlayerHead, _data.PlayerID);

        // Plain members show only their name; any other post is formatted together with that
        // post's configured name, looked up by the post value cast to ushort.
        if (_data.Post == LegionPost.Value.Member)
            _uiPlayerName.text = _data.PlayerName;
        else
            _uiPlayerName.text = Language.Trans("##LegionMember_PostedPlayerName", _data.PlayerName, BaseConfig<LegionPost, LegionPostFactory>.GetConfig((ushort)_data.Post).Name);

        _uiLastOnlineTime.text = TimeUtils.ToCurrentInterval(_data.LastOnlineTime);

        _uiDevelopment.text = Number2StringUtils.Number2String(_data.Development);
    }

    public void OnClickPlayerHead()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapPlayerInfoWindow, _data.PlayerID);
    }

    public void OnClickAppointmentButton()
    {
        _OnSelected?.Invoke(_data);
    }
}

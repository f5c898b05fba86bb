/*
 * Renders one legion member row. SetData stores the member and a click callback and redraws, and
 * OnEnable redraws again when the row becomes active. Tapping the row hands the member to the
 * callback; tapping the head opens that player's info window.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 成员条目
/// </summary>
public class LegionMemberItem : MonoBehaviour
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
    protected UIButton _item;
    protected CallBack<LegionMember> _callBack;
    protected LegionMember _data;

    protected void Start()
    {
        _item.onClick.AddListener(Onclick_ItemBtn);
    }
    protected virtual void UpdateState()
    {
        // Before SetData runs, OnEnable finds no data and leaves the row untouched.
        if (_data == null) return;

        _uiHead.SetData(_data.PlayerHead, _data.PlayerID);

        if (_data.Post == LegionPost.Value.Member)
        {
            _uiPlayerName.text = _data.PlayerName;
        }
        else
        {
            // Members holding a post show their name combined with the post's configured name
            // through a localized format.
            _uiPlayerName.text = Language.Trans("##LegionMember_PostedPlayerName", _data.PlayerName, BaseConfig<LegionPost, LegionPostFactory>.GetConfig((ushort)_data.Post).Name);
        }

        _uiLastOnlineTime.text = TimeUtils.ToCurrentInterval(_data.LastOnlineTime);
        
        _uiDevelopment.text = string.Format("{0:N0}", _data.Development);
    }

    public void OnClickPlayerHead()
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MapPlayerInfoWindow, _data.PlayerID);
    }

    public void SetData(LegionMember data, CallBack<LegionMember> callBack)
    {
        _data = data;
        _callBack = callBack;
        UpdateState();
    }

    public void Onclick_ItemBtn()
    {
        // With no callback set, the click does nothing.
        _callBack?.Invoke(_data);
    }

    protected void OnEnable()
    {
        UpdateState();
    }
}

/*
 * A country tile that shows the country's name and icon, with a border marking selection. Clicks
 * are reported through OnSelectedCall, and selection handling is left to whoever subscribes.
 */
using Core;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ModifyCountryItem : MonoBehaviour
{
    [SerializeField]
    protected Image _uiCountryIcon;
    [SerializeField]
    protected Text _uiCountryName;
    [SerializeField]
    protected Image _uiBorder;

    public Action<ModifyCountryItem> OnSelectedCall;
    protected Country _data;

    protected void UpdateState()
    {
        _uiCountryName.text = _data.Name;
        _uiCountryIcon.sprite = ResourceManager.Instance.GetAsset<Sprite>(_data.Icon);
    }

    public bool Selected
    {
        get { return _uiBorder.gameObject.activeSelf; }
        // Selection is represented only by the border's active state.
        set { _uiBorder.gameObject.SetActive(value); }
    }

    public Country Data
    {
        get { return _data; }
        set
        {
            // An equal value skips the refresh of the name and icon.
            if (value != _data)
            {
                _data = value;
                UpdateState();
            }
        }
    }

    public void OnClick()
    {
        // With no subscriber, a click has no effect.
        OnSelectedCall?.Invoke(this);
    }
}

/*
 * Renders one server entry in the selection list from a JSON node. Assigning Data refreshes the
 * Name, IP and Port labels at once. Selected is nothing more than the border's visibility, and a
 * click reports the item's Index through selectedEvent so the owning list can move the highlight.
 */
using Core;
using LitJson;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ServerSelectItem : MonoBehaviour
{
    [SerializeField]
    protected Text _uiTitle;

    [SerializeField]
    protected Text _uiIP;

    [SerializeField]
    protected Text _uiPort;

    [SerializeField]
    protected Image _uiBorder;

    protected int _index;
    protected JsonData _data;

    public Action<int> selectedEvent;

    protected void UpdateState()
    {
        _uiTitle.text = (string)_data["Name"];
        _uiIP.text = (string)_data["IP"];
        // Port is read as a JSON string, which matches the string parsing in OnClickLogin.
        _uiPort.text = (string)_data["Port"];
    }

    public int Index
    {
        get
        {
            return _index;
        }
        set
        {
            _index = value;
        }
    }

    public JsonData Data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;            
            UpdateState();
        }
    }

    public bool Selected
    {
        get
        {
            return _uiBorder.gameObject.activeSelf;
        }
        set
        {
            _uiBorder.gameObject.SetActive(value);
        }
    }

    public void OnClick()
    {
        // With no listener attached, a click does nothing.
        selectedEvent?.Invoke(_index);
    }
}

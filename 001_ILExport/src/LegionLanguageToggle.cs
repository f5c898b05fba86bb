/*
 * Represents one toggle in the legion language list. Create instantiates the prefab under the
 * ToggleGroup, sets the initial state, group and callback, then assigns Info so the language name
 * is shown. Each later change passes the new value and this Info to the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class LegionLanguageToggle:MonoBehaviour
{
    [SerializeField]
    private Toggle lanToggle = null;

    [SerializeField]
    private Text languageName = null;


    private CallBack<bool, LanguageInfo>  _call;

    private LanguageInfo _info;
    public LanguageInfo Info
    {
        set { _info = value; UpdateUI(); }
        get { return _info; }
    }

    void Awake()
    {
        lanToggle.onValueChanged.AddListener(OnChange);
    }

    private void OnChange(bool b)
    {
        if(_call!=null)
        {
            _call(b, Info);
        }
    }

    private void InitToggle(bool isOn, ToggleGroup group,CallBack<bool, LanguageInfo>  call)
    {
        lanToggle.isOn = isOn;
        lanToggle.group = group;
        _call = call; 
    }


    void UpdateUI()
    {
        languageName.text = Info.Name;
    }


    public static LegionLanguageToggle Create(LanguageInfo info,ToggleGroup group,CallBack<bool, LanguageInfo> call, bool isOn = false)
    {
        var go = ResourceManager.Instance.InstantiateSync<GameObject>( "UPrefabs/Window/Legion/LegionLanguage/LegionLanguageToggle.prefab");
        var td = go.GetComponent<LegionLanguageToggle>();
        td.transform.SetParent(group.transform, false);
        // isOn is set before the callback is stored, so switching the toggle on here does not
        // reach the callback and sends no request.
        td.InitToggle(isOn, group,call);
        td.Info = info;
        return td;
    }
}

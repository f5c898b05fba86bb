/*
 * Lets the player pick the legion's language. Init params build one toggle per language config,
 * with the current legion language preset on. Clicking the window's own background closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Core;

public class LegionLanguageWindow : UIWindow, IPointerClickHandler
{

    [SerializeField]
    private ToggleGroup itemTf = null;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    private void InitToggle()
    {
        var entities = BaseConfig<LanguageInfo, LanguageInfoFactory>.CreateEntities();
        foreach(LanguageInfo info in entities.Values)
        {
            // Self must be set when the window opens, because its LangId is read for every entry.
            if((Player.Instance.LegionMgr.Self).LangId == info.Sid)
            {
                LegionLanguageToggle.Create(info,itemTf,CallBack,true);
            }
            else
                LegionLanguageToggle.Create(info, itemTf,CallBack,false);
        }
    }
    /// <summary>
    /// A toggle group also reports the toggle that turns off. Only the true call sends a request,
    /// so one switch sends one request.
    /// </summary>
    private void CallBack(bool value,LanguageInfo info)
    {
        if(value)
        {

            RqtLegionChangeLanguage rqt = new RqtLegionChangeLanguage(info.Sid);
            rqt.Exec();
        }
    }

    public override void SetInitParams(params object[] args)
    {
        base.SetInitParams(args);
        InitToggle();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(eventData.pointerEnter == base.gameObject)
        {
            Close();
        }
    }
}

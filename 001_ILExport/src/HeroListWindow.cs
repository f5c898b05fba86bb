/*
 * Scrollable list of heroes with two modes, chosen by the byte passed to SetInitParams.
 * TYPE_DEFAULT lists every hero and opens the hero info window on a click. TYPE_SELECT lists only
 * free heroes and hands the clicked hero to Listener. In both modes the window closes after a
 * click. Items are built once in UpdateInfo and afterwards only refreshed, either all at once or,
 * for Hero_InfoUpdate, just the one whose Sid matches.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroListWindow : UIWindow
{
    public const byte TYPE_DEFAULT = 0;
    public const byte TYPE_SELECT = 1;

    [SerializeField]
    protected ScrollRect scrollView = null;

    private List<OfficerItem> m_items;


    /// <summary>
    /// Mode of the list, compared against TYPE_DEFAULT and TYPE_SELECT.
    /// </summary>
    private byte type = 0;

    private Action<Hero> m_listener;

    public Action<Hero> Listener
    {
        get { return m_listener; }
        // Removing before adding keeps the same delegate from being subscribed twice.
        set
        {
            m_listener -= value;
            m_listener += value;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        this.RegistCmd("Hero_InfoUpdate");
    }

    protected override void Start()
    {
        titleText.text = Language.Trans("##10054");
        UpdateInfo();
    }

    void UpdateInfo()
    {
        if (m_items == null)
        {
            m_items = new List<OfficerItem>();
            List<Hero> heros = null;
            if (type == TYPE_DEFAULT)
            {
                heros = Player.Instance.HeroMgr.GetHeroList();
            }
            else
            {
                heros = Player.Instance.HeroMgr.GetFreeHeros();
            }
            for (byte i = 0; i < heros.Count; ++i)
            {
                m_items.Add(OfficerItem.Create(heros[i], scrollView.content));
                OfficerItem item = m_items[i];
                item.Listener += OfficerItemHandler;
                // When the hero-setting guide step is unfinished, only the first item gets the
                // guide trigger, and vertical scrolling is switched off so that item stays in
                // place.
                if(i == 0)
                {
                    if(!GuideTriggerControl.Instance.IsCompleteGuide(GuideEnum.STEP_TROOPS_SETTING_HERO))
                    {
                        var trigger = GuideTrigger.Attach(m_items[i].gameObject);
                        trigger.GuideID = GuideEnum.STEP_TROOPS_SETTING_HERO;
                        trigger.ArrowOffset = new Vector2(0, 50);
                        scrollView.vertical = false;
                    }
                }
            }
			// Forces the content's vertical layout now so the scroll area fits the items just
			// added.
			scrollView.content.gameObject.GetComponent<ContentSizeFitter>().SetLayoutVertical();
        }
        else
        {
            for(byte i = 0; i < m_items.Count; ++i)
            {
                m_items[i].UpdateInfo();
            }
        }
    }

    private void OfficerItemHandler(OfficerItem item)
    {
        switch (type)
        {
            case 0:
                //打开武将信息窗口
                UIManager.Instance.ShowWindow(WINDOW_DEF.HeroInfoWindow, item.Hero);
                break;
            case 1:
                m_listener?.Invoke(item.Hero);
                break;
        }
        Close();
    }

    public override void SetInitParams(params object[] args)
    {
        // The argument must be a boxed byte; any other boxed type makes the cast throw.
        type = (byte)args[0];
    }

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if (cmd == "Hero_InfoUpdate")
        {
            // Same unboxing rule: the Sid must arrive as a boxed ushort.
            ushort sid = (ushort)(args[0]);
            for (byte i = 0; i < m_items.Count; ++i)
            {
                if (m_items[i].Hero.Sid == sid)
                {
                    m_items[i].UpdateInfo();
                    break;
                }
            }
            
        }
    }
}

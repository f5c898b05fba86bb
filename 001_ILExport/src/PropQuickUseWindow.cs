/*
 * Lists items for quick buying or use in a looping scroll list, with each row's button routed to
 * UsingButtonClick. SetInitParams chooses the list, either one the caller passes or the player's
 * preset list for a config type. UpdateDisplay then sizes the background and binds the rows. A
 * Prop_Remove command drops an item from the list and closes the window when none remain, and a
 * click on the window's root object also closes it.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// 道具快速购买并使用
/// </summary>
public class PropQuickUseWindow : UIWindow,IPointerClickHandler
{
    /// <summary>
    /// These are the selector passed as args[0]: DEFAULT reads the preset list, and any other value
    /// takes a caller's List&lt;Prop&gt; from args[1].
    /// </summary>
    public const byte DEFAULT = 0;
    public const byte PROPS = 1;
    [SerializeField]
    protected LoopListController m_loopScroll;
    protected List<Prop> props = null;
    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
        ExtensionICmdReceiver.RegistCmd(this, CMDDef.Prop_Remove, false, CmdPriority.WINDOW);
    }

    private void UpdateDisplay()
    {
        // The background is sized for five rows and shrinks by 150 per missing row; e.g. 3 items
        // make it 300 shorter.
        if (props.Count < 5)
        {
            var size = (background.transform as RectTransform).sizeDelta;
            (background.transform as RectTransform).sizeDelta = new Vector2(size.x,size.y - 150 * (5 - props.Count));
        }
        m_loopScroll.SetDatas<Prop>(props);
        var items = m_loopScroll.GetItemComponent<PropQuickItem>();
        for(int i = 0; i < items.Count; i++)
        {
            items[i].OnClick = UsingButtonClick;
        }
    }
    /// <summary>
    /// With none owned it buys one with coin, with exactly one it uses it directly, and with more
    /// it opens PropUsingWindow in Use mode to pick the count.
    /// </summary>
    private void UsingButtonClick(Prop p)
    {
        if (p.Count == 0)
        {
            new RqtUsePropByCoin(p, 1).Exec();
        }
        else if (p.Count == 1)
        {
            new RqtUseProp(p, 1).Exec();
        }
        else
        {
            UIManager.Instance.ShowWindow(WINDOW_DEF.PropUsingWindow,DEFAULT,p);
        }
    }
    public override void SetInitParams(params object[] args)
    {
        byte type = (byte)args[0];
        if (type != DEFAULT)
        {
            props = args[1] as List<Prop>;
            // The loop runs backwards so RemoveAt does not skip entries. It drops entries with
            // coin 0 and Count 0, and it edits the caller's list itself.
            for (int i = props.Count - 1; i >= 0; i--)
            {
                if (props[i].coin == 0 && props[i].Count == 0)
                {
                    props.RemoveAt(i);
                }
            }
        }
        else
        {
            props = Player.Instance.PropMgr.GetPresetProps((CommonCfgType)args[1]);
        }
        UpdateDisplay();
    }
    #region IPointerClickHandler implementation
    public void OnPointerClick (PointerEventData eventData)
    {
        if(eventData.pointerEnter == gameObject)
        {
            Close();
        }
    }
    #endregion

    public override void HandlerCmd(string cmd, params object[] args)
    {
        base.HandlerCmd(cmd, args);
        if(cmd == CMDDef.Prop_Remove)
        {
            ushort sid = (args[0] as Prop).Sid;
            List<PropQuickItem> items = m_loopScroll.GetItemComponent<PropQuickItem>();
            for (int i = props.Count-1;i >= 0;i --)
            {
                // Only entries with coin 0 are removed, so ones with a coin price stay listed. The
                // search runs from the end and removes one match at most.
                if(props[i].Sid == sid && props[i].coin == 0)
                {
                    props.RemoveAt(i);
                    if(props.Count == 0)
                    {
                        Close();
                        return;
                    }
                    else
                    {
                        m_loopScroll.SetDatas<Prop>(props);
                        break;
                    }
                }
            }
        }
    }
}

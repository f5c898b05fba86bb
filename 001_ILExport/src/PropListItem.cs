/*
 * Draws one row of a looping list, either as up to four item slots or as a detail tip for a
 * selected entry in their place. The list hands a PropListData to SetLoopItemData, which redraws
 * the row. A row with no selection shows the slots; a row with a selection hides them and shows
 * the tip. A slot click is turned back into its entry and that entry's index in the row's content,
 * then passed to PropSelectListener, which the owner sets.
 */
using Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 道具列表的单个组件
/// </summary>
public class PropListData
{
    /// <summary>
    /// 0 makes the row build prop slots; any other value builds equipment slots.
    /// </summary>
    public byte type = 0;
    public List<IDataDisplayIcon> content = new List<IDataDisplayIcon>(4);
    /// <summary>
    /// When set, the row shows the tip for this entry, with index as its position, instead of the
    /// slots.
    /// </summary>
    public IDataDisplayIcon select = null;
    public int index = -1;
    public PropListData(byte tp = 0)
    {
        type = tp;
    }
}
public class PropListItem : MonoBehaviour, ILoopIItem
{

    [SerializeField]
    private HorizontalLayoutGroup m_align = null;
    private PropListData m_data = null;
    private List<Component> m_itemlist = new List<Component>(4);
    private PropTipItem m_tipItem = null;
    public Action<PropListData, IDataDisplayIcon,int> PropSelectListener = null;



    public void UpdateDisplay()
    {
        if (m_data.select == null)
        {
            UpdatePropItems();
        }
        else
        {
            UpdatePropTip();
        }
    }

    private void UpdatePropItems()
    {
        if(m_tipItem != null)
        {
            m_tipItem.gameObject.SetActive(false);
        }
        var props = m_data.content;
        // The four slots are built once, on the first draw, as the kind chosen by the type at that
        // time, and they are reused on every later draw.
        if(m_itemlist.Count == 0)
        {
            for(int i =0;i < 4;i ++)
            {
                if(m_data.type == 0)
                {
                    var prop = PropItem.Create(null);
                    prop.transform.SetParent(m_align.transform, false);
                    m_itemlist.Add(prop);
                    prop.ClickListener += PropItemClick;

                }
                else
                {
                    var equip = HeroEquipItem.Create(null);
                    equip.transform.SetParent(m_align.transform, false);
                    m_itemlist.Add(equip);
                    equip.Listener += EquipItemClick;
                }
            }
        }
        // Slots past the content count are hidden; e.g. two entries show slots 0 and 1 and hide 2
        // and 3, and entries past the fourth are never drawn.
        for(int i = 0;i < 4;i ++)
        {
            if (i < props.Count)
            {
                m_itemlist[i].gameObject.SetActive(true);
                if (m_data.type == 0)
                {
                    var item = m_itemlist[i].GetComponent<PropItem>();
                    item.Prop = props[i] as Prop;
                    var pc = props[i] as PropLevelCase;
                    // A PropLevelCase that CanUse gets an animated frame and a red point; every
                    // other prop turns both off, so a reused slot does not keep them.
                    if (pc != null && pc.CanUse())
                    {
                        item.Icon.EnableAnimaFrame(true);
                        RedPointEx.Get(item.gameObject, new Vector3(1f, 0.5f, -10f), new Vector3(1f, 0.5f, -10f)).EnablePoint = true;
                    }
                    else
                    {
                        item.Icon.EnableAnimaFrame(false);
                        RedPointEx.Get(item.gameObject).EnablePoint = false;
                    }

                }
                else
                {
                    m_itemlist[i].GetComponent<HeroEquipItem>().EquipData = props[i] as HeroEquip;
                }
            }
            else
            {
                m_itemlist[i].gameObject.SetActive(false);
            }
        }
    }
    private void UpdatePropTip()
    {
        for(int i =0;i < m_itemlist.Count;i ++)
        {
            m_itemlist[i].gameObject.SetActive(false);
        }
        // The tip is created once, parented to this row and positioned relative to it by
        // RelativeRect; later selections reuse it through SetProp.
        if(m_tipItem == null)
        {
            m_tipItem = PropTipItem.Create(m_data.select, m_data.index);
            m_tipItem.transform.SetParent(transform, false);
            RelativeRectEx.RelativeRect(m_tipItem.transform, transform, new Vector3(0.5f, 0.5f, 0), new Vector3(0, 0, 0));
        }
        else
        {
            m_tipItem.gameObject.SetActive(true);
            m_tipItem.SetProp(m_data.select, m_data.index);
        }

    }

    private void PropItemClick(Prop prop)
    {
        var props = m_data.content;
        // Matching is by reference and stops at the first hit; a prop that is not in the content
        // raises no event.
        for(int i = 0;i < props.Count;i ++)
        {
            if(props[i] == prop)
            {
                PropSelectListener?.Invoke(m_data, prop,i);
                break;
            }
        }
    }
    private void EquipItemClick(HeroEquipItem item)
    {
        var equips = m_data.content;
        for( int i =0;i < equips.Count;i ++)
        {
            if(equips[i] == item.EquipData)
            {
                PropSelectListener?.Invoke(m_data, item.EquipData,i);
                break;
            }
        }
    }
    #region 生命周期

    private void OnDestroy()
    {
        m_itemlist.Clear();
    }
    #endregion

    #region ILoopItem
    public RectTransform GetMyRectTransform()
    {
        return transform as RectTransform;
    }

    public void SetLoopItemData(object data)
    {
        m_data = data as PropListData;
        UpdateDisplay();
    }
    #endregion
}

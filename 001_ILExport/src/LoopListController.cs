/*
 * Recycles a fixed pool of item instances inside a Unity ScrollRect, so a long data list scrolls
 * with only a small window of items alive. Init builds the window from m_datas, and
 * ResetAlignmentChild lays it out. As the content moves, ScrollRectChangeHandler calls UpdateItem,
 * which takes a recycled item from GetItem, fills it with the next or previous entry and chains it
 * to its neighbour through DynamicAlignItem. m_dataIndex, m_items, m_maxOffset and m_offset are
 * shared by every path and change together. Append, insert and remove either patch that state or
 * rebuild with Init and restore the scroll position, and Update drives auto-scrolling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Must sit on the same GameObject as a ScrollRect, which Awake fetches. The timer base class
/// supplies UpdateTime and StopAllTime for ScrollOffset, and the pointer interfaces let drags and
/// taps adjust recycling and cancel auto-scroll.
/// </summary>
public class LoopListController : TimerComponent, IBeginDragHandler,IDragHandler,IPointerDownHandler
{
    
    [SerializeField]
    [Header("预制模板")]
    protected GameObject m_perfabMode;

    public GameObject PerfabMode
    {
        set
        {
            m_perfabMode = value;

        }
        get
        {
            return m_perfabMode;

        }
    }

    [SerializeField]
    [Tooltip("滚动方向")]
    protected LoopListDirection m_direction=LoopListDirection.vertical;

    public LoopListDirection Direction
    {
        set
        {
            m_direction = value;

        }
        get
        {
            return m_direction;

        }
    }

    [SerializeField]
    [Tooltip("对齐方式")]
    protected LoopListAligment m_childAlignment = LoopListAligment.Center;

    /// <summary>
    /// 只有在刷新 item 时候起作用
    /// </summary>
    public LoopListAligment ChildAlignment
    {
        set
        {
            m_childAlignment = value;

        }
        get
        {
            return m_childAlignment;

        }
    }

    [Tooltip("间隔")]
    [SerializeField]
    protected float m_spacing=3;

    public float Spacing
    {
        set
        {
            m_spacing = value;

        }
        get
        {
            return m_spacing;

        }
    }

    [SerializeField]
    [Header("数据更新缓冲距离")]
    protected float m_bufferDistance = 150;

    public float BufferDistance
    {
        set
        {
            m_bufferDistance = value;

        }
        get
        {
            return m_bufferDistance;

        }
    }

    [SerializeField]
    [Header("自动滚动速度")]
    protected float m_autoScrollSpeed = 1000;

    public float AutoScrollSpeed
    {
        set
        {
            m_autoScrollSpeed = value;

        }
        get
        {
            return m_autoScrollSpeed;

        }
    }


    /// <summary>
    /// When above zero, Init replaces m_defaultItemCount with a count derived from the viewport,
    /// the buffer distance and this size.
    /// </summary>
    [Header("项平均高，设置后 DefaultItemCount 将失效，会动态计算最大实例化数量")]
    [SerializeField]
    protected int m_itemSize = 0;

    public int ItemSize
    {
        set
        {
            m_itemSize = value;

        }
        get
        {
            return m_itemSize;

        }
    }

    [SerializeField]
    [Header("最大实例化数量")]
    protected int m_defaultItemCount = 10;

    public int DefaultItemCount
    {
        set
        {
            m_defaultItemCount = value;

        }
        get
        {
            return m_defaultItemCount;

        }
    }

    [Header("是否先显示尾部数据")]
    [SerializeField]
    protected bool m_reverse = false;

    public bool Reverse
    {
        set
        {
            m_reverse = value;

        }
        get
        {
            return m_reverse;

        }
    }

    [SerializeField]
    [Header("是否跳到尾部")]
    protected bool m_tailFirst = false;

    public bool TailFirst
    {
        set
        {
            m_tailFirst = value;

        }
        get
        {
            return m_tailFirst;

        }
    }


    /// <summary>
    /// forward moves toward earlier data (the top or left end), and behind moves toward later data.
    /// </summary>
    public enum UpdataDirction
    {
        forward,
        behind,
    }

    /// <summary>
    /// x is the length reserved in front of the first laid-out item, which grows when items are
    /// prepended or recycled forward. y is the length from there to the end. x + y is the content
    /// length that InitContent* writes.
    /// </summary>
    Vector2 m_maxOffset = Vector2.zero;


    /// <summary>
    /// x and y track how much of the front and back regions the live items currently cover. z is
    /// that total span minus the viewport length, so a value of zero or less means nothing can
    /// scroll.
    /// </summary>
    Vector3 m_offset = Vector3.zero;

    /// <summary>
    /// Viewport width and height, captured in Init from the ScrollRect's own rect and used as the
    /// minimum content size.
    /// </summary>
    Vector2 m_defaultContentSize = Vector3.zero;

    ScrollRect m_scroll;
    RectTransform m_content;
    List<ILoopIItem> m_items = new List<ILoopIItem>();
    /// <summary>
    /// Content position seen at the previous scroll event; comparing against it tells
    /// ScrollRectChangeHandler which way the user is moving.
    /// </summary>
    Vector2 m_recordPos;
    /// <summary>
    /// Parent of every item instance. It is offset by m_maxOffset.x so that items prepended in
    /// front keep non-negative positions inside the content.
    /// </summary>
    RectTransform m_itemContent;


    List<object> m_datas;
    /// <summary>
    /// Data index shown by m_items[0]; m_items[i] always shows m_datas[m_dataIndex + i], and the
    /// item names follow the same numbering.
    /// </summary>
    int m_dataIndex = 0;
    public int DataIndex
    {
        get
        {
            return m_dataIndex;

        }
    }
    public int Length
    {
        get
        {
            return m_datas.Count;
        }
    }

    /// <summary>
    /// Reads or toggles scrolling on the ScrollRect axis that matches m_direction only, leaving the
    /// other axis untouched.
    /// </summary>
    public bool Enable
    {
        get
        {
            if (m_direction == LoopListDirection.horizontal)
            {
                return m_scroll.horizontal;
            }

            return m_scroll.vertical;
        }
        set
        {
            if (m_direction == LoopListDirection.horizontal)
            {
                m_scroll.horizontal = value;
                return;
            }

            m_scroll.vertical = value;
            
        }
    }


    /// <summary>
    /// Both operands are typed object, so == compares references, and a boxed value-type entry
    /// matches only the very same box. Returns -1 when there is no match.
    /// </summary>
    public int GetDataIndex(object data)
    {

        for(int i=0;i<m_datas.Count;i++)
        {
            if(m_datas[i]==data)
            {
                return i;


            }


        }

        return -1;

    }

    /// <summary>
    /// Converts a data index to a slot in the live window. For example, with m_dataIndex 5, index 7
    /// maps to m_items[2]. An index outside the window is logged and yields null.
    /// </summary>
    public T GetItemByIndex<T>(int index)where T:class,new()
    {

        index -= m_dataIndex;

        if (index>=0 && m_items.Count> index)
        {


            return m_items[index].GetMyRectTransform().GetComponent<T>();
        }
        else
        {
            Debug.LogFormat("获取循环列表项失败，因为 index ：{0}，未在显示中", index);

        }

           



        return default(T);

    }

    /// <summary>
    /// One entry per live item, in layout order, and a slot is null when that item has no component
    /// of type T.
    /// </summary>
    public List<T> GetItemComponent<T>() where T: Component
    {

        List<T> ts = new List<T>();


        for(int i=0;i<m_items.Count;i++)
        {

            ts.Add(m_items[i].GetMyRectTransform().GetComponent<T>());

        }


        return ts;
    }
    
    /// <summary>
    /// Creates the LoopItemContent container under the ScrollRect content and hooks scroll events.
    /// Both must exist before SetDatas, because Init positions the container and CreateItem parents
    /// into it.
    /// </summary>
    void Awake()
    {
        m_scroll = GetComponent<ScrollRect>();
        m_content = m_scroll.content;

        m_itemContent = new GameObject().AddComponent<RectTransform>();
        m_itemContent.gameObject.name = "LoopItemContent";

        m_itemContent.SetParent(m_content,false);

        m_scroll.onValueChanged.AddListener(ScrollRectChangeHandler);


    }




    /// <summary>
    /// 这个不知道为什么，不能传递泛型
    /// </summary>
    public void SetDatas(object[] datas,int startIndex=-1)
    {

        // A null array becomes an empty list. The list copies the array, so later appends and
        // removals never touch the caller's array.
        m_datas = new List<object>(datas??new object[0]);

        Init(startIndex);

    }

    /// <summary>
    /// Boxes each element into an object array and forwards it, treating a null list as empty.
    /// </summary>
    public void SetDatas<T>(List<T> datas, int startIndex = -1)
    {
        object[] tds = null;

        if (datas == null)
        {
            tds = new object[0];
        }
        else
        {
            tds = new object[datas.Count];
            for (int i = 0; i < datas.Count; i++)
            {
                tds[i] = datas[i];
            }
        }

        SetDatas(tds,startIndex);
    }

    /// <summary>
    /// Wraps a single entry in a one-element array so it takes the same append path as a batch.
    /// </summary>
    public void AppendDatas(object data,bool fromHead=false,bool immediateShow=true)
    {
        object[] datas = new object[] { data };

        AppendDatas(datas,fromHead,immediateShow);

    }

    public void AppendDatas<T>(List<T> datas, bool fromHead = false, bool immediateShow = true)
    {
        object[] tds =  new object[datas.Count];
        for (int i = 0; i < datas.Count; i++)
        {
            tds[i] = datas[i];
        }

        AppendDatas(tds,fromHead,immediateShow);

    }

    /// <summary>
    /// immediateShow 外部调用描述
    /// 当 tail 时，是否立刻滚动到末端，这样可以显示出新添加的数据
    /// 当 head 时，不起作用
    /// </summary>
    public void AppendDatas(object[] datas, bool fromHead = false, bool immediateShow = true)
    {

        // With no live items there is nothing to keep in place, so the list is rebuilt.
        // m_tailFirst is forced to fromHead only for that rebuild, then restored.
        if(m_items.Count==0)
        {
            bool recordValue = m_tailFirst;
            m_tailFirst = fromHead ? true : false;

            SetDatas(datas);

            m_tailFirst = recordValue;


            if (immediateShow)
            {
                AutoScrollToTerminal(fromHead ? UpdataDirction.forward : UpdataDirction.behind);
            }
            return;
        }


        // The enum's underlying value serves as the Vector2 axis index here and in several methods
        // below, with index 0 handled as the x axis.
        Vector2 offset = m_content.anchoredPosition;
        int index = m_direction.GetHashCode();

        //当前滚动到指定方向尾部
        bool recordAtEnd = false;

        //允许立刻显示，具备显示条件
        if (fromHead)
        {
            // The view can only be at the head if the window already starts at the first entry.
            // Within 3 units of position 0 counts as being there.
            if (m_dataIndex == 0)
            {
                //执行检测是否已经滚动到尾部
                if (Mathf.Abs(offset[index]) <= 3)
                {

                   
                    recordAtEnd = true;
                }
            }

        }
        else
        {
            // The tail check only applies when the window already reaches the last entry. For
            // example, with 20 entries, m_dataIndex 10 and 10 items, the position is compared
            // against the end position minus a 3-unit tolerance.
            if (!(m_dataIndex + m_defaultItemCount < m_datas.Count))
            {

                //执行检测是否已经滚动到尾部
                if (Mathf.Abs(offset[index]) >= m_maxOffset.x - m_offset.x + m_offset.z-3)
                {

                    
                    recordAtEnd = true;
                }

               
            }
        }

        // A request to show new data is honoured only if the user was already resting at that end,
        // so someone reading the middle is not pulled away.
        immediateShow = immediateShow && recordAtEnd;

        if (fromHead)
        {

            // Prepending shifts every existing entry back by datas.Length, so m_dataIndex moves by
            // the same amount to keep the live items pointing at their own data.
            m_datas.InsertRange(0, datas);


            m_dataIndex += datas.Length;
        }
        else
        {
            m_datas.AddRange(datas);
        }

        int itemCount = m_items.Count;

        // A window that is not yet full gets new items for the appended entries, up to
        // m_defaultItemCount. A full window keeps its items, and the new data arrives later
        // through recycling.
        if (itemCount<m_defaultItemCount)
        {

            Vector2 recordMaxOffset = m_maxOffset;

            // Each new item is chained to the previous one, starting from the current first item
            // when prepending or the current last item when appending.
            RectTransform lastTrans = fromHead? m_items[0].GetMyRectTransform():m_items[itemCount - 1].GetMyRectTransform();
            int tempAppendIndex = 0;
            //内容填充
            for (int i=itemCount;i<m_defaultItemCount;i++)
            {
                tempAppendIndex++;
                // Stops once every appended entry has an item, even if the window still has room.
                if (tempAppendIndex > datas.Length)
                    break;
                
                ILoopIItem itemCompoent = CreateItem().GetComponent<ILoopIItem>();
                RectTransform t = itemCompoent.GetMyRectTransform();
                
                if (fromHead)
                {
                    //索引跳转
                    m_dataIndex--;

                    m_items.Insert(0, itemCompoent);
                    
                    itemCompoent.SetLoopItemData(m_datas[m_dataIndex]);
                    
                    DynamicAlignItem(t,lastTrans, UpdataDirction.forward);

                    // Prepended items grow the front region, while appended items in the branch
                    // below grow the back region.
                    m_maxOffset.x += m_spacing +  ((LoopListDirection.vertical == m_direction) ? t.rect.height : t.rect.width);
                }
                else
                {

                    m_items.Add(itemCompoent);
                    
                    // i starts at the old item count, so m_dataIndex + i is the entry right after
                    // the current last item.
                    itemCompoent.SetLoopItemData(m_datas[m_dataIndex + i]);
                    
                    DynamicAlignItem(t,lastTrans, UpdataDirction.behind);

                    m_maxOffset.y += m_spacing + ((LoopListDirection.vertical == m_direction) ? t.rect.height : t.rect.width);
                }
                lastTrans = t;
            }

            ResetAllItemNames();

            float diffValue = 0;

            //记录当前状态
            bool recordTailFirst = m_tailFirst;
            //内部方法不能跳到尾部
            m_tailFirst = false;


            // Content is re-sized with m_tailFirst cleared, so the rebuild keeps the current
            // position. The exception is prepending into content that could not scroll before
            // (m_offset.z <= 0), which jumps to the tail.
            if (m_direction == LoopListDirection.vertical)
            {

                if (fromHead)
                {

                    if (m_offset.z <= 0)
                    {
                        m_tailFirst = true;
                    }
                    else
                    {
                        // diffValue is the front growth added to the old position, so the
                        // previously visible items stay on screen after content grows in front.
                        // The horizontal branch subtracts because x positions there are negative.
                        diffValue = m_maxOffset.x - recordMaxOffset.x + offset[index];
                    }
                }

                InitContentVertail();
            }
            else
            {

                if (fromHead)
                {

                    if (m_offset.z <= 0)
                    {
                        m_tailFirst = true;
                    }
                    else
                    {
                        diffValue = m_maxOffset.x - recordMaxOffset.x - offset[index];
                    }
                }

                InitContentHorizontal();
            }


            // Vertical positions are positive and horizontal ones are negative, so the sign
            // follows the axis index.
            if (diffValue>0)
            {
                Vector2 temp = m_content.anchoredPosition;
                temp[index] = ((index == 0) ? -1 : 1) * diffValue;
                m_content.anchoredPosition = temp;
            }
            //恢复状态
            m_tailFirst = recordTailFirst;
        }
        else
        {
            if (fromHead)
            {
                ResetAllItemNames();
                
            }
        }
        
        if (immediateShow)
        {

            // Auto-scroll starts only when the content is longer than the viewport.
            if (m_offset.z > 0)
            {
                AutoScrollToTerminal(fromHead?UpdataDirction.forward:UpdataDirction.behind);
            }
        }




    }

    
    /// <summary>
    /// Removes only the first entry that is the same reference.
    /// </summary>
    public void RemoveData(object data)
    {
        for(int i=0;i<m_datas.Count;i++)
        {
            if(m_datas[i] == data)
            {
                RemoveData(i);
                break;

            }


        }


    }

    /// <summary>
    /// Out-of-range indices are ignored. Otherwise the entry is removed first, and the window and
    /// scroll position are then reconciled around the shorter list.
    /// </summary>
    public void RemoveData(int index)
    {
        

        if(index<0|| index>=m_datas.Count)
        {

            return;

        }

        m_datas.RemoveAt(index);


        // Captures the scroll position relative to the first live item before anything moves, so
        // it can be restored after a rebuild.
        float itemsOffset = GetCurrentItemsOffset();

        //在前边删除，会影响当前
        if (index< m_dataIndex)
        {
            m_dataIndex--;
            ResetAllItemNames();
            //x y z 为 alignmentChild 使用
            if (m_maxOffset.x > m_offset.x)
            {
                ResetAlignmentChild();
            }


        }//在后边，无影响，不影响布局
        else if (index >= m_dataIndex + m_defaultItemCount)
        {
            // Removal after the window leaves the live items as they are. The layout is rebuilt
            // only when the back region is longer than the items now cover.
            if (m_maxOffset.y > m_offset.y)
            {

                ResetAlignmentChild();

            }


        }
        else
        {
            // dir is -1 for axis 0 and 1 otherwise, matching the sign of content positions on that
            // axis.
            int dir = m_direction.GetHashCode() == 0 ? -1 : 1;


            int startIndex = m_dataIndex;

            for (int i = 0; i < m_items.Count; i++)
            {

                // Walks item by item, subtracting each item's length plus spacing. It stops at the
                // item that still reaches the viewport start, leaving startIndex on it and
                // itemsOffset as the distance into it.
                float nextOffset = itemsOffset - (m_items[i].GetMyRectTransform().sizeDelta[m_direction.GetHashCode()] + m_spacing) * dir;

                if(nextOffset*dir<=0)
                {
                    // If the first item still on screen is the removed one, the rebuild starts one
                    // entry earlier.
                    startIndex = startIndex == index ? startIndex - 1 : startIndex;
                    break;

                }

                itemsOffset = nextOffset;

                // Once the walk passes the removed index it stops. When the list is longer than
                // the window, it steps back one so the entry that moved into the removed slot
                // starts the window.
                if((startIndex++)>index)
                {
                    //中间显示
                    if(m_datas.Count > m_defaultItemCount)
                    {

                        startIndex--;
                    }

                    break;

                }
                
            }
            
            int supplement = 0;
            // The window is pulled back when too few entries remain after startIndex. For example,
            // 12 entries, 10 items and startIndex 5 give supplement 3 and startIndex 2. It is
            // clamped at 0 for short lists.
            if(startIndex+ m_defaultItemCount > m_datas.Count)
            {
                supplement = startIndex + m_defaultItemCount - m_datas.Count;

                startIndex -= supplement;

                if(startIndex<0)
                {
                    supplement += startIndex;

                    startIndex = 0;


                }



            }


            // Rebuilds the window from startIndex, which also resets the content position to zero.
            Init(startIndex);


            if(supplement > 0)
            {

                for(int i=0;i<supplement;i++)
                {

                    // Every slot the window moved back adds that item's length plus spacing, so
                    // the original first visible item stays at the viewport start.
                    itemsOffset += (m_items[i].GetMyRectTransform().sizeDelta[m_direction.GetHashCode()] + m_spacing) * dir;


                }

            }

            // A position beyond the start on the wrong side is clamped to 0.
            itemsOffset = itemsOffset * dir<0 ? 0 : itemsOffset;
        }


        SetContentOffset(itemsOffset);

    }


    /// <summary>
    /// An index at or past the end appends at the tail, and negative indices insert at the head.
    /// </summary>
    public void InsertData(object data, int index)
    {
       
        if(index>= m_datas.Count)
        {
            AppendDatas(data,false,true);

            return;
        }

        index = index < 0 ? 0 : index;

        m_datas.Insert(index,data);

        // Same capture-and-restore scheme as RemoveData. Insertions before or after the window
        // only rename items or re-align them, while insertions inside it rebuild the window.
        float itemsOffset = GetCurrentItemsOffset();
        

        if (index < m_dataIndex)
        {
            m_dataIndex++;
            ResetAllItemNames();
            //x y z 为 alignmentChild 使用
            if (m_maxOffset.x > m_offset.x)
            {
                ResetAlignmentChild();
            }
        }//在后边，无影响，不影响布局
        else if (index >= m_dataIndex + m_defaultItemCount)
        {
            if (m_maxOffset.y > m_offset.y)
            {

                ResetAlignmentChild();

            }
        }//在中间
        else
        {
            int dir = m_direction.GetHashCode() == 0 ? -1 : 1;


            int startIndex = m_dataIndex;

            for(int i=0;i<m_items.Count;i++)
            {

                float nextOffset = itemsOffset - (m_items[i].GetMyRectTransform().sizeDelta[m_direction.GetHashCode()]+m_spacing) * dir;

                if(nextOffset * dir <= 0)
                {

                    break;
                }

                itemsOffset = nextOffset;

                startIndex++;

            }


            // If the walk stops exactly on the insertion point, the window starts one entry later,
            // so the item that was visible before the insert stays first.
            if(startIndex==index)
            {
                startIndex++;

            }

            int supplement = 0;
            if (startIndex + m_defaultItemCount > m_datas.Count)
            {
                supplement = startIndex + m_defaultItemCount - m_datas.Count;

                startIndex -= supplement;

                if (startIndex < 0)
                {
                    supplement += startIndex;

                    startIndex = 0;


                }



            }


            Init(startIndex);


            if (supplement>0)
            {
                for (int i = 0; i < supplement; i++)
                {

                    itemsOffset += (m_items[i].GetMyRectTransform().sizeDelta[m_direction.GetHashCode()] + m_spacing) * dir;


                }
            }


            itemsOffset = itemsOffset * dir < 0 ? 0 : itemsOffset;
            
        }


        SetContentOffset(itemsOffset);



    }


    /// <summary>
    /// 原先我根据 m_maxOffset 思维，得到返回的 contentPosition.值为 1000（时刻在变化）
    /// 这里表示所有项的高度总和。
    /// 但是我使用所有项的高度总和进行赋值的时候，却不能表现出应该的位置，不能达到位置不变
    /// 后来，根据总和-【true 的：第一个，false 的：最后一个（在插入节点后，布局混乱未校正的情况下）】的差值，【目前调整的相对应的位置】
    /// 
    /// 这样调试发现，contentPosition.值保持不变了，位置刚合适
    /// 
    /// 并不知道为什么会这样
    /// </summary>
    public float GetCurrentItemsOffset()
    {
        

       // Worked example for the vertical case: with content y at 500, m_maxOffset.x 300 and
       // m_offset.x 100, the result is 500 - 200 = 300.
       return m_content.anchoredPosition[m_direction.GetHashCode()] - (m_maxOffset.x-m_offset.x)* (m_direction.GetHashCode() == 0 ? -1 : 1);

    }

    /// <summary>
    /// Overwrites only the scrolling axis of the content position and leaves the other axis as it
    /// was.
    /// </summary>
    public void SetContentOffset(float offset)
    {
        Vector2 temp = m_content.anchoredPosition;
        temp[m_direction.GetHashCode()] = offset;
        m_content.anchoredPosition = temp;


    }


    /// <summary>
    /// Recycles items when the view nears either edge of the live items. m_maxOffset.x - m_offset.x
    /// is the uncovered part in front of the first item, and adding m_offset.z gives the position
    /// where the last item meets the viewport end.
    /// </summary>
    void ScrollRectChangeHandler(Vector2 v)
    {
        Vector2 offset = m_content.anchoredPosition;
        if (m_direction == LoopListDirection.vertical)
        {

            if (offset.y > m_recordPos.y)
            {

                // For example, with no front gap, m_offset.z 500 and a buffer of 150, scrolling
                // down recycles once y reaches 350. One item moves per event.
                if(offset.y+ m_bufferDistance >= m_maxOffset.x-m_offset.x+m_offset.z)
                {



                    UpdateItem(UpdataDirction.behind);

                }


            }
            else if(offset.y < m_recordPos.y)
            {

                // Recycles toward the head once the viewport start comes within the buffer
                // distance of the first live item.
                if (offset.y <= m_maxOffset.x-m_offset.x+m_bufferDistance)
                {


                    //上滑
                    UpdateItem(UpdataDirction.forward);

                }

            }



        }
        else
        {

            if (offset.x < m_recordPos.x)
            {

                // Horizontal positions grow negative as the user scrolls toward later data, so the
                // same thresholds are mirrored with negative signs.
                if (offset.x - m_bufferDistance <= -(m_maxOffset.x-m_offset.x+m_offset.z))
                {

                    //右滑
                    //下一个
                    UpdateItem(UpdataDirction.behind);

                }

            }
            else if(offset.x > m_recordPos.x)
            {//左滑

                if (offset.x >= -(m_maxOffset.x-m_offset.x+m_bufferDistance))
                {

                    //上一个
                    UpdateItem(UpdataDirction.forward);

                }

            }
        }
        // Read back from the content, because UpdateItem may have shifted it during this call.
        m_recordPos = m_content.anchoredPosition;
    }

    /// <summary>
    /// Destroys all live items and recreates the window. Content and the item container are forced
    /// to a top-left anchor and pivot so that the positions used elsewhere read as distances from
    /// that corner.
    /// </summary>
    void Init(int startIndex = -1)
    {
        bool horizontal = m_direction == LoopListDirection.horizontal;

        m_scroll.vertical = !horizontal;
        m_scroll.horizontal = horizontal;

        Rect viewRect = (m_scroll.transform as RectTransform).rect;
        m_defaultContentSize.x = viewRect.width;
        m_defaultContentSize.y = viewRect.height;

        //左上角为锚点
        m_content.anchorMin = m_content.anchorMax = m_content.pivot =
            m_itemContent.anchorMin = m_itemContent.anchorMax = m_itemContent.pivot = new Vector2(0, 1);

        if (m_itemSize > 0)
        {
            if (horizontal)
            {
                // For example, a viewport of 800, a buffer of 150 and an item size of 100 give
                // ceil(9.5) = 10 items, plus one more when vertical, for 11.
                m_defaultItemCount = Mathf.CeilToInt((m_defaultContentSize.x + m_bufferDistance) / m_itemSize);
            }
            else
            {
                m_defaultItemCount = Mathf.CeilToInt((m_defaultContentSize.y + m_bufferDistance) / m_itemSize) + 1;
            }
        }

        // Old instances are destroyed rather than reused. Destroy is deferred by Unity until the
        // end of the frame, but the list is emptied at once.
        for (int i = 0; i < m_items.Count; i++)
        {
            Destroy(m_items[i].GetMyRectTransform().gameObject);
        }
        m_items.Clear();

        // Content returns to viewport size at position zero, so every rebuild starts unscrolled.
        // Callers restore the position afterwards.
        m_content.sizeDelta = m_itemContent.sizeDelta = m_defaultContentSize;
        m_content.anchoredPosition = m_itemContent.anchoredPosition = Vector2.zero;

        m_dataIndex = 0;

        // Without a prefab, the list stays empty with m_dataIndex 0.
        if (m_perfabMode == null)
        {
            Debug.LogWarning("循环列表初始化失败，缺少列表项");
            return;
        }

        // showCount is capped by the data length. An explicit start is pulled back so the window
        // ends at the last entry: with 20 entries, 10 items and startIndex 15, the window starts
        // at 10.
        int showCount = Mathf.Min(m_datas.Count, m_defaultItemCount);
        int firstIndex = 0;

        if (startIndex < 0)
        {
            firstIndex = m_reverse ? m_datas.Count - showCount : 0;
        }
        else
        {
            firstIndex = startIndex;

            if (firstIndex + showCount > m_datas.Count)
            {
                firstIndex = m_datas.Count - showCount;
            }
        }

        m_dataIndex = firstIndex;

        for (int i = firstIndex; i < firstIndex + showCount; i++)
        {
            ILoopIItem item = CreateItem().GetComponent<ILoopIItem>();
            m_items.Add(item);
            SetItemName(item, i);
            item.SetLoopItemData(m_datas[i]);
        }

        // Items are created first and laid out together afterwards, so each item's size is known
        // when its neighbour is placed.
        ResetAlignmentChild();
    }

    /// <summary>
    /// Lays out all live items from scratch. The first item is placed inside the container
    /// according to m_childAlignment, and the others are chained after it. Because m_maxOffset.x
    /// restarts at zero, the front region disappears, and all length goes into m_maxOffset.y.
    /// </summary>
    public void ResetAlignmentChild()
    {
        m_maxOffset.x = m_maxOffset.y = 0;

        RectTransform lastTrans = null;

        for (int i = 0; i < m_items.Count; i++)
        {
            RectTransform t = m_items[i].GetMyRectTransform();

            if (i == 0)
            {
                Vector3 self = Vector3.zero;
                Vector3 other = new Vector3(1, 1, 0);

                if (m_direction == LoopListDirection.vertical)
                {
                    if (m_childAlignment == LoopListAligment.Center)
                    {
                        self.y = self.x = 0.5f;
                    }
                    else if (m_childAlignment == LoopListAligment.RightOrBottom)
                    {
                        self.y = self.x = 1;
                    }
                }
                else
                {
                    if (m_childAlignment == LoopListAligment.Center)
                    {
                        other.y = other.x = 0.5f;
                    }
                    else if (m_childAlignment == LoopListAligment.RightOrBottom)
                    {
                        other.y = other.x = 0;
                    }
                }

                // The first item has no neighbour, so it is positioned relative to m_itemContent
                // itself, using the anchor factors chosen above.
                Core.RelativeCoord.InnerRelative(t, m_itemContent, ref self, ref other);

                m_maxOffset.y += (LoopListDirection.vertical == m_direction) ? t.rect.height : t.rect.width;
            }
            else
            {
                DynamicAlignItem(t, lastTrans, UpdataDirction.behind);

                m_maxOffset.y += m_spacing + ((LoopListDirection.vertical == m_direction) ? t.rect.height : t.rect.width);
            }

            lastTrans = t;
        }

        if (m_direction == LoopListDirection.vertical)
        {
            InitContentVertail();
        }
        else
        {
            InitContentHorizontal();
        }
    }

    /// <summary>
    /// Scrolls by offset over several timer callbacks and is ignored while auto-scroll runs. Each
    /// step calls ScrollRectChangeHandler so items keep recycling during the motion.
    /// </summary>
    public void ScrollOffset(float offset,float duration=0.3f)
    {


        if (m_onAuto) return;

        //记录状态
        bool recordAuto = m_onAuto;

        //计算总量
        float allOffset = 0;

        
        UpdateTime(0, t=> {

            //用户操作
            if (recordAuto != m_onAuto)
            {

                StopAllTime();
            }


            // Once the running total reaches offset, the last step is trimmed. For example, with
            // offset 90 and steps of 40, the third step becomes 40 - (120 - 90) = 10, so the total
            // is exactly 90.
            float ioffset = offset * t/0.3f;

            allOffset += ioffset;


            if(Mathf.Abs( allOffset)>=Math.Abs(offset))
            {

                StopAllTime();

                ioffset -= allOffset - offset;
            }


            Vector2 v = m_content.anchoredPosition;

            v[(int)m_direction] += ioffset;



            m_content.anchoredPosition = v;

            ScrollRectChangeHandler(Vector2.zero);


        }, true);


    }



    

    /// <summary>
    /// Copies the laid-out lengths into m_offset and grows the content when the items exceed the
    /// viewport. For example, items totalling 1200 in an 800 viewport give z = 400 and a content
    /// height of 1200, and m_tailFirst places the content at y = 400.
    /// </summary>
    void InitContentVertail()
    {


        m_offset.x = m_maxOffset.x;
        m_offset.y = m_maxOffset.y;

        Vector2 size = m_content.sizeDelta;


        m_recordPos = m_content.anchoredPosition;



        float sizeTemp = (m_maxOffset.x + m_maxOffset.y);

        //物体可滚动距离
        m_offset.z = sizeTemp - m_defaultContentSize.y;

        if (sizeTemp > m_defaultContentSize.y)
        {

            size.y = (sizeTemp);

            m_content.sizeDelta = size;

            if (m_tailFirst)
            {
                m_recordPos.y = m_offset.z;
                m_content.anchoredPosition = m_recordPos;

            }
            
        }
        
        Vector2 itemContentOffset = m_itemContent.anchoredPosition;
        // Moves the container down by the front region, so the first item sits right after any
        // reserved front space.
        itemContentOffset.y = -m_maxOffset.x;
        m_itemContent.anchoredPosition = itemContentOffset;
        
        
    }
    /// <summary>
    /// Horizontal counterpart of InitContentVertail. The tail position is negative because content
    /// moves left as it scrolls toward later data.
    /// </summary>
    void InitContentHorizontal()
    {


        m_offset.x = m_maxOffset.x;
        m_offset.y = m_maxOffset.y;

        Vector2 size = m_content.sizeDelta;

        m_recordPos = m_content.anchoredPosition;

        float sizeTemp = (m_maxOffset.x + m_maxOffset.y);

        //物体可滚动距离
        m_offset.z = sizeTemp - m_defaultContentSize.x;

        if (sizeTemp > m_defaultContentSize.x)
        {

            size.x = (sizeTemp);

            m_content.sizeDelta = size;

            if(m_tailFirst)
            {
                m_recordPos.x = -m_offset.z;
                m_content.anchoredPosition = m_recordPos;

            }
        }
        

        Vector2 itemContentOffset = m_itemContent.anchoredPosition;
        itemContentOffset.x = (m_maxOffset.x);
        m_itemContent.anchoredPosition = itemContentOffset;
       
    }


    



    /// <summary>
    /// Fills one recycled item and moves it to the far end. Coverage is moved from one side of
    /// m_offset to the other, and content is grown only when that side passes its recorded maximum.
    /// </summary>
    void UpdateItem(UpdataDirction value)
    {

        ILoopIItem target = GetItem(value);

        if (target == null)
            return;
        RectTransform go = target.GetMyRectTransform();
        

        //新数据处于最末端处偏移
        float offset = 0;





        RectTransform trans = null;
        //下一个
        if (value == UpdataDirction.behind)
        {
            // GetItem has already moved the recycled item to the end, so the previous last item is
            // now at Count - 2, and the recycled item chains after it.
            trans = m_items[m_defaultItemCount - 2].GetMyRectTransform();

            // The recycled item's old length leaves the front coverage, and its new length,
            // measured after the new data is set, joins the back coverage.
            m_offset.x -= offset = m_spacing + ((LoopListDirection.vertical == m_direction) ? go.rect.height : go.rect.width);
            m_offset.z -= offset;

            target.SetLoopItemData(m_datas[m_dataIndex+m_defaultItemCount-1]);


            DynamicAlignItem(go,trans, value);

            //距离为自身 + 父控件
            m_offset.y += offset = m_spacing + ((LoopListDirection.vertical == m_direction) ? go.rect.height : go.rect.width);
            m_offset.z += offset;


            // Content grows only by the excess over the largest back length seen so far, so
            // scrolling back and forth does not keep enlarging it.
            if (m_offset.y > m_maxOffset.y)
            {

                Vector2 size = m_content.sizeDelta;

                float tOffset = m_offset.y - m_maxOffset.y;

                if (LoopListDirection.vertical == m_direction)
                {
                    size.y += tOffset;
                }
                else
                {
                    size.x += tOffset;
                }
                    //记录最新大小  不需要重新计算
                    m_content.sizeDelta = size;
                m_maxOffset.y = m_offset.y;
            }
        }
        //上一个
        else
        {

            // After rotation, the previous first item is at index 1, and the recycled item is
            // placed in front of it.
            trans = m_items[1].GetMyRectTransform();

            m_offset.y -= offset = m_spacing + ((LoopListDirection.vertical == m_direction) ? go.rect.height : go.rect.width);
            m_offset.z -= offset;
            target.SetLoopItemData(m_datas[m_dataIndex]);


           DynamicAlignItem(go, trans, value);

            //距离为自身 + 父控件
           m_offset.x += offset = m_spacing + ((LoopListDirection.vertical == m_direction) ? go.rect.height : go.rect.width);
           m_offset.z += offset;


            // Growing the front region also moves the content and the container by the same
            // amount, so the visible items do not jump. The growth is added to m_DraggingOffset
            // for OnDrag.
            if (m_offset.x > m_maxOffset.x)
            {

                Vector2 size = m_content.sizeDelta;
                Vector2 contentOffset = m_content.anchoredPosition;
                Vector2 itemContentOffset = m_itemContent.anchoredPosition;

                float tOffset = m_offset.x - m_maxOffset.x;

                if (LoopListDirection.vertical == m_direction)
                {
                    size.y += tOffset;
                    contentOffset.y += tOffset;

                    itemContentOffset.y = -m_offset.x;
                }
                else
                {
                    size.x += tOffset;
                    contentOffset.x -= tOffset;

                    itemContentOffset.x = (m_offset.x);
                }

                
                //记录最新大小  不需要重新计算
                m_content.sizeDelta = size;
                m_content.anchoredPosition = contentOffset;
                
                m_itemContent.anchoredPosition = itemContentOffset;
                m_maxOffset.x = m_offset.x;


                m_DraggingOffset += tOffset;

            }


        }

    }



    /// <summary>
    /// Chains selfRect directly before or after targetRect. The anchor factors handed to
    /// Core.RelativeCoord.SameRelative pick the edges that meet on the scroll axis and the
    /// m_childAlignment edge on the cross axis. z carries the spacing, with a sign that depends on
    /// the direction.
    /// </summary>
    void DynamicAlignItem(RectTransform selfRect, RectTransform targetRect, UpdataDirction d)
    {

        
        Vector3 self = Vector3.zero;
        Vector3 other = Vector3.zero;

        
        if (m_direction == LoopListDirection.vertical)
        {

            if (d == UpdataDirction.behind)
            {
                
                other.x = 0;
                other.y = 1;
                other.z = -m_spacing;
            }
            else
            {
                other.x = 1;
                other.y = 0;
                other.z = m_spacing;
            }


            if (m_childAlignment==LoopListAligment.Center)
            {

                self.y = self.x = 0.5f;
            }
            else if(m_childAlignment == LoopListAligment.LeftOrUpper)
            {
                self.y = self.x = 0;

            }
            else
            {

                self.y = self.x = 1;
            }
        }
        else
        {



            if (d == UpdataDirction.behind)
            {
                
                self.x = 1;
                self.y = 0;
                self.z = m_spacing;
            }
            else
            {
                self.x = 0;
                self.y = 1;
                self.z = -m_spacing;
            }



            if (m_childAlignment == LoopListAligment.Center)
            {

                other.y = other.x = 0.5f;
            }
            else if (m_childAlignment == LoopListAligment.LeftOrUpper)
            {

                other.y = other.x = 1;


            }
            else
            {

                other.y = other.x = 0;

            }
        }



        Core.RelativeCoord.SameRelative(selfRect, targetRect, ref self, ref other);

        
    }


    /// <param name="value">0:上一个，1：下一个</param>
    ILoopIItem GetItem(UpdataDirction value)
    {

        // Only a full window recycles, so a partly filled list returns null and UpdateItem does
        // nothing.
        if (m_items.Count < m_defaultItemCount)
        {
            return null;
        }

        ILoopIItem target = null;
        if (value == UpdataDirction.behind)
        {
            // Returns null once the window's last item already shows the last entry.
            if (!(m_dataIndex + m_defaultItemCount < m_datas.Count))
            {

                return null;

            }


            // The first item is rotated to the end of both m_items and the sibling order, so list
            // order matches the layout again. Its name uses the window start after the increment.
            m_dataIndex++;

            target = m_items[0];

            m_items.RemoveAt(0);

            m_items.Add(target);


            //放置最后
            target.GetMyRectTransform().SetAsLastSibling();

            //此处必须放到最后设置
            SetItemName(target, m_dataIndex + m_defaultItemCount - 1);
            




        }
        else
        {

            // Returns null once the window already starts at entry 0.
            if (!(m_dataIndex > 0))
            {

                return null;

            }
                

            m_dataIndex--;
            

            // The last item of the full window is rotated to the front, and m_dataIndex has
            // already moved back to the entry it will show.
            target = m_items[m_defaultItemCount - 1];

            m_items.RemoveAt(m_defaultItemCount - 1);

            m_items.Insert(0, target);


            //第一个
            target.GetMyRectTransform().SetAsFirstSibling();

           

            SetItemName(target, m_dataIndex);

           



        }

        

        return target;


    }

    /// <summary>
    /// 创建项
    /// </summary>
    GameObject CreateItem()
    {

        // Instantiates the prefab under the item container, keeping its local layout values.
        GameObject go = Instantiate(m_perfabMode, m_itemContent, false);

        return go;




    }

    /// <summary>
    /// Reorders siblings to match m_items and renames each item to its current data index. It is
    /// used after m_dataIndex shifts without the items being rotated.
    /// </summary>
    void ResetAllItemNames()
    {

        for (int i = 0; i < m_items.Count; i++)
        {
            m_items[i].GetMyRectTransform().SetAsLastSibling();
            SetItemName(m_items[i], m_dataIndex + i);
        }


    }
    void SetItemName(ILoopIItem item, int index)
    {
        item.GetMyRectTransform().gameObject.name = string.Format("item_{0}", index);

    }


    /// <summary>
    /// True while Update auto-scrolls. A pointer press clears it, and ScrollOffset refuses to start
    /// while it is set.
    /// </summary>
    bool m_onAuto = false;

    /// <summary>
    /// Current auto-scroll speed in units per second; it is reset from m_autoScrollSpeed each time
    /// auto-scroll starts.
    /// </summary>
    float m_currentSpeed = 0;

    UpdataDirction m_currentDataDirction;


    /// <summary>
    /// Moves the content each frame toward the chosen end and calls ScrollRectChangeHandler so
    /// items recycle on the way. It stops by snapping to the exact bound.
    /// </summary>
    void Update()
    {
        if (!m_onAuto)
            return;


        float deltaTime = Time.deltaTime;

        // Frames with a near-zero delta are skipped.
        if (deltaTime < 0.001f)
            return;

        float offset = m_currentSpeed * deltaTime;

        bool end = false;


        Vector2 position = m_content.anchoredPosition;

        if (m_currentDataDirction == UpdataDirction.forward)
        {
            if (LoopListDirection.vertical == m_direction)
            {

                position.y -= offset;


                m_content.anchoredPosition = position;
                ScrollRectChangeHandler(Vector2.zero);
                // Forward stops at the head, where y reaches 0 vertically or x reaches 0
                // horizontally.
                if (m_content.anchoredPosition.y <= 0)
                {
                    position.y = 0;
                    end = true;
                }

            }
            else
            {

                position.x += offset;


                m_content.anchoredPosition = position;
                ScrollRectChangeHandler(Vector2.zero);
                if (m_content.anchoredPosition.x >= 0)
                {
                    position.x = 0;
                    end = true;
                }

            }

        }
        else
        {


            float dp = 0;
            if (LoopListDirection.vertical == m_direction)
            {

                position.y += offset;
                m_content.anchoredPosition = position;
                ScrollRectChangeHandler(Vector2.zero);

                // dp is the full scroll length, content length minus viewport, recomputed every
                // frame because recycling can grow the content.
                dp = m_maxOffset.x + m_maxOffset.y - m_defaultContentSize.y;
                if (position.y >= dp)
                {
                    position.y = dp;
                    end = true;
                }



            }
            else
            {



                position.x -= offset;


                m_content.anchoredPosition = position;
                ScrollRectChangeHandler(Vector2.zero);

                dp = m_maxOffset.x + m_maxOffset.y - m_defaultContentSize.x;

                if (position.x <= -dp)
                {
                    position.x = -dp;
                    end = true;
                }

            }
        }


        // Speed grows by the distance moved each frame. For example, 1000 units per second over
        // 0.02 seconds moves 20, and the next frame runs at 1020.
        m_currentSpeed += offset;


        if (end)
        {

            m_content.anchoredPosition = position;
            m_onAuto = false;

        }

    }



    /// <summary>
    /// 自动滚动底部
    /// </summary>
    void AutoScrollToTerminal(UpdataDirction d)
    {
       

        // A request made while auto-scroll is already running is dropped, and the running
        // direction stays as it was.
        if (m_onAuto)
            return;


        m_onAuto = true;

        m_currentDataDirction = d;
        m_currentSpeed = m_autoScrollSpeed;
    }


    /// <summary>
    /// Front growth accumulated by UpdateItem since the current drag began; it is reset at drag
    /// start.
    /// </summary>
    float m_DraggingOffset = 0;
    public void OnBeginDrag(PointerEventData eventData)
    {
        m_DraggingOffset = 0;

    }
    /// <summary>
    /// While forward recycling has grown the front region during this drag, each drag event pushes
    /// the content by the accumulated growth, in the same direction UpdateItem shifted it.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {

        if (m_DraggingOffset>0)
        {

            Vector2 v = m_content.anchoredPosition;

            if (m_direction == LoopListDirection.vertical)
            {
                v.y += m_DraggingOffset;
            }
            else
            {
                v.x -= m_DraggingOffset;

            }

            m_content.anchoredPosition = v;

        }

    }
    /// <summary>
    /// Any press on the list cancels auto-scroll, so the user can take over immediately.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        m_onAuto = false;
    }
}


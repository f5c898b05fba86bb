/*
 * Turns a horizontal ScrollRect into a looping pager whose pages each fill the viewport. Each page
 * is wrapped in a viewport-sized holder under the scroll content; m_pages keeps the original
 * children, and layout works on their parents. With more than two pages, UpdateAlign moves the
 * opposite end page beside an end page so paging wraps around. Drags, PageNext/PageForward and
 * PageTo change CurrentPage, then StartAutoPage and Update animate the scroll to the new page and
 * re-align on arrival, reporting PageStart, Changed and PageEnded to Listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 循环滑动翻页效果
/// </summary>
public class PageLoopController : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{

    private Action<PageEvent, int> m_listener;

    /// <summary>
    /// 事件
    /// </summary>
    public Action<PageEvent, int> Listener
    {
        get { return m_listener; }
        set
        {
            // Removing before adding means assigning the same handler twice leaves it subscribed
            // once; assignment adds rather than replaces other handlers.
            m_listener -= value;
            m_listener += value;
        }
    }

    private ScrollRect m_scroll;
    /// <summary>
    /// Holds the page children themselves, not their holders; m_pages[i].parent is the holder that
    /// gets positioned and destroyed.
    /// </summary>
    private List<RectTransform> m_pages = new List<RectTransform>();   //存储页面容器
    private int m_currentIndex = 0;                                    //当前页面
    private float m_startHorizontal;                                   //记录水平值(开始拖拽)
    private Vector2 m_startPos;                                        //记录位置(开始拖拽)
    private float m_targetHorizontal = 0;                              //记录水平值(结束自动滚屏)
    /// <summary>
    /// A page change animates over 1/sensitivity seconds, so the default 4 gives 0.25 s.
    /// </summary>
    public float sensitivity = 4;
    private float m_startDragTime;                                     //记录时间(开始拖拽)
    private bool m_startMove = false;                                  //开始自动滚屏
    private float m_autoScrollTime;                                    //自动滚屏计时
    private bool m_isDrag = false;                                     //拖拽标识

    public int Length
    {
        get { return m_pages.Count; }
    }

    public bool Enable
    {
        set
        {
            m_scroll.horizontal = value;
        }
        get { return m_scroll.horizontal; }
    }

    public int CurrentPage
    {
        get { return m_currentIndex; }
        private set
        {
            // The equality check runs on the raw value before wrapping, so an out-of-range value
            // always goes through. Values one past either end wrap around: with 5 pages, 5 becomes
            // 0 and -1 becomes 4.
            if (value == m_currentIndex)
                return;
            m_currentIndex = value;
            m_currentIndex = m_currentIndex > m_pages.Count - 1 ? 0 : m_currentIndex;
            m_currentIndex = m_currentIndex < 0 ? m_pages.Count - 1 : m_currentIndex;

            if (Listener != null)
                Listener(PageEvent.Changed, m_currentIndex);

            UpdatePageVisible();
        }
    }

    /// <summary>
    /// 更新可视效果
    /// </summary>
    private void UpdatePageVisible()
    {
        // Only the current page and its wrap-around neighbours stay active; with 5 pages and
        // current 0, pages 4, 0 and 1 are shown and 2, 3 are hidden.
        int before = m_currentIndex - 1;
        before = before < 0 ? m_pages.Count - 1 : before;
        int after = m_currentIndex + 1;
        after = after > m_pages.Count - 1 ? 0 : after;
        for (int i = 0; i < m_pages.Count; i++)
        {
            if (i == m_currentIndex || i == before || i == after)
            {
                m_pages[i].gameObject.SetActive(true);
            }
            else
            {
                m_pages[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 是否第一页
    /// </summary>
    public bool IsFirstPage
    {
        get
        {
            return CurrentPage == 0;
        }
    }

    /// <summary>
    /// 是否最后一页
    /// </summary>
    public bool IsEndPage
    {
        get
        {
            return CurrentPage == m_pages.Count - 1;
        }
    }

    void Awake()
    {
        m_scroll = transform.GetComponent<ScrollRect>();
        m_scroll.vertical = false;
        m_scroll.horizontal = true;
        RectTransform rect = m_scroll.content.transform as RectTransform;
        // Zero anchors and pivot measure the content's anchoredPosition and sizeDelta from its
        // bottom-left corner, which the offsets in UpdateAlign rely on.
        rect.anchorMax = rect.anchorMin = rect.pivot = Vector2.zero;
    }

    /// <summary>
    /// 编辑时子控件初始化
    /// </summary>
    public void InitEditorChild()
    {
        // Collects the children first because CreatePage adds holders to the content and moves
        // each child out of it, which reorders the content's children.
        m_pages = new List<RectTransform>(m_scroll.content.transform.childCount);
        for (int i = 0; i < m_scroll.content.transform.childCount; i++)
        {
            m_pages.Add(m_scroll.content.transform.GetChild(i) as RectTransform);
        }

        RectTransform last = null;
        RectTransform current = null;
        for (int i = 0; i < m_pages.Count; i++)
        {
            current = CreatePage(m_pages[i]);
            current.gameObject.name = "PageItem_" + i;
            Vector3 anchorPos = Vector3.zero;
            if (i == 0)
                Core.RelativeCoord.InnerRelative(current, m_scroll.content.transform as RectTransform, ref anchorPos, ref anchorPos);
            else
                Core.RelativeCoord.SameRelative(current, last, new Vector3(1, 0, 0), anchorPos);
            last = current;
        }
        UpdateAlign();
    }

    /// <summary>
    /// 添加页
    /// </summary>
    /// <param name="child"></param>
    /// 
    public void AddPage(RectTransform child)
    {
        if (GetPageIndex(child) >= 0)
        {
            Debug.LogError("相同页不能重复添加");
            return;
        }

        RectTransform page = CreatePage(child);
        m_pages.Add(child);

        //刷新
        int index = m_pages.Count - 2 >= 0 ? m_pages.Count - 2 : 0;
        // Re-aligns from the previously last page onward, so going from 3 to 4 pages starts at
        // index 2; a current page at either end makes UpdateAlign lay out all pages instead.
        UpdateAlign(index);
        UpdatePageVisible();
    }

    /// <summary>
    /// 插入页
    /// </summary>
    /// <param name="index"></param>
    /// <param name="child"></param>
    public void AddPage(int index, RectTransform child)
    {
        if (GetPageIndex(child) >= 0)
        {
            Debug.LogError("相同页不能重复添加");
            return;
        }

        // The index is clamped to 0..Count-1 (0 when empty), so with 3 pages an index of 5 inserts
        // at 2.
        index = index < 0 ? 0 : index;
        index = index > m_pages.Count - 1 ? Math.Max(m_pages.Count - 1, 0) : index;

        RectTransform page = CreatePage(child);
        // Inserting at or before the current index pushes the shown page one slot right, so
        // CurrentPage is moved along with it afterwards to keep the same page current.
        m_pages.Insert(index, child);

        //刷新
        CurrentPage = index <= m_currentIndex ? m_currentIndex + 1 : m_currentIndex;
        UpdateAlign(index);
        UpdatePageVisible();
    }

    /// <summary>
    /// 移除页
    /// </summary>
    /// <param name="index"></param>
    public void RemovePage(int index)
    {
        index = index < 0 ? 0 : index;
        index = index > m_pages.Count - 1 ? m_pages.Count - 1 : index;
        RectTransform child = m_pages[index];
        m_pages.RemoveAt(index);
        // Detaching takes the holder out of the content at once, since Destroy only removes the
        // object at the end of the frame.
        child.parent.SetParent(null);
        Destroy(child.parent.gameObject);

        //刷新
        CurrentPage = index < m_currentIndex ? m_currentIndex - 1 : m_currentIndex;
        // After the shift for an earlier removal, clamps the index when the removed page was the
        // last and current: with 3 pages and current 2, removing page 2 leaves current 1.
        CurrentPage = m_currentIndex > m_pages.Count - 1 ? m_pages.Count - 1 : m_currentIndex;
        UpdateAlign(index);
        UpdatePageVisible();
    }

    /// <summary>
    /// 移除页
    /// </summary>
    /// <param name="child"></param>
    public void RemovePage(RectTransform child)
    {
        int index = GetPageIndex(child);
        if (index < 0)
            return;
        RemovePage(index);
    }

    /// <summary>
    /// 获得页
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public RectTransform GetPage(int index)
    {
        index = index < 0 ? 0 : index;
        index = index > m_pages.Count - 1 ? m_pages.Count - 1 : index;
        return m_pages[index];
    }

    /// <summary>
    /// 获得页位置
    /// </summary>
    /// <param name="child"></param>
    /// 
    public int GetPageIndex(RectTransform child)
    {
        for (int i = 0; i < m_pages.Count; i++)
        {
            if (m_pages[i] == child)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 设置当前页
    /// </summary>
    /// <param name="index"></param>
    public void SetPage(int index)
    {
        index = index < 0 ? 0 : index;
        index = index > m_pages.Count - 1 ? m_pages.Count - 1 : index;
        if (index == m_currentIndex)
            return;
        CurrentPage = index;
        // Jumps without animation: UpdateAlign snaps the content straight to the new page, unlike
        // PageTo which scrolls there.
        UpdateAlign();
    }

    /// <summary>
    /// 设置当前页
    /// </summary>
    /// <param name="child"></param>
    public void SetPage(RectTransform child)
    {
        int index = GetPageIndex(child);
        if (index < 0)
            return;
        SetPage(index);
    }

    /// <summary>
    /// 下一页
    /// </summary>
    public void PageNext()
    {
        m_startMove = true;
        // From the last page this wraps to page 0; holders are not re-aligned until the animation
        // ends, so the scroll heads to where UpdateAlign last placed that page.
        CurrentPage++;
        StartAutoPage();
    }

    /// <summary>
    /// 上一页
    /// </summary>
    public void PageForward()
    {
        m_startMove = true;
        CurrentPage--;
        StartAutoPage();
    }

    /// <summary>
    /// 页面跳转
    /// </summary>
    public void PageTo(int index)
    {
        index = index < 0 ? 0 : index;
        index = index > m_pages.Count - 1 ? m_pages.Count - 1 : index;
        if (index == m_currentIndex)
            return;
        CurrentPage = index;
        StartAutoPage();
    }

    /// <summary>
    /// 页面跳转
    /// </summary>
    /// <param name="child"></param>
    public void PageTo(RectTransform child)
    {
        int index = GetPageIndex(child);
        if (index < 0)
            return;
        PageTo(index);
    }

    /// <summary>
    /// 所有页面对齐
    /// </summary>
    private void UpdateAlign(int index = 0)
    {
        m_startMove = false;
        RectTransform current = null;
        // With more than two pages, a current page at either end needs its wrap-around neighbour
        // on the far side, so the special alignments lay out all pages and return.
        if (m_pages.Count > 2)
        {
            if (m_currentIndex == 0)
            {
                FirstPageAlign();
                return;
            }
            else if (m_currentIndex == m_pages.Count - 1)
            {
                TailPageAlign();
                return;
            }
        }

        // Holders from index onward are renamed and placed: the first against the content, each
        // later one relative to the holder before it with direction (1, 0, 0).
        for (int i = index; i < m_pages.Count; i++)
        {
            current = m_pages[i];
            current.parent.gameObject.name = "PageItem_" + i;
            Vector3 anchorPos = Vector3.zero;

            if (i == 0)
            {
                Core.RelativeCoord.InnerRelative(current.parent.transform as RectTransform, m_scroll.content.transform as RectTransform, ref anchorPos, ref anchorPos);
            }
            else
            {
                Core.RelativeCoord.SameRelative(current.parent.transform as RectTransform, m_pages[i - 1].parent.transform as RectTransform, new Vector3(1, 0, 0), anchorPos);
            }
        }

        //刷新可视区域
        RectTransform content = m_scroll.content.transform as RectTransform;
        Rect viewRect = GetComponent<RectTransform>().rect;
        // The content is as wide as all pages and shifted left by the current slot: with an
        // 800-wide view, 5 pages and current 2, it is 4000 wide at x = -1600.
        content.sizeDelta = new Vector2(viewRect.width * m_pages.Count, viewRect.height);
        content.anchoredPosition = new Vector2(-m_currentIndex * viewRect.width, 0);
    }

    /// <summary>
    /// 首页补正
    /// </summary>
    private void FirstPageAlign()
    {
        Vector3 anchorPos = Vector3.zero;

        //尾页
        RectTransform current = null;
        // The last page takes slot 0 so it sits left of page 0, which moves to slot 1 and is
        // followed by the rest in order.
        current = m_pages[m_pages.Count - 1];
        current.parent.gameObject.name = "PageItem_" + (m_pages.Count - 1);
        Core.RelativeCoord.InnerRelative(current.parent.transform as RectTransform, m_scroll.content.transform as RectTransform, ref anchorPos, ref anchorPos);

        //其余页面
        for (int i = 0; i < m_pages.Count - 1; i++)
        {
            current = m_pages[i];
            current.parent.gameObject.name = "PageItem_" + i;
            if (i == 0)
            {
                Core.RelativeCoord.SameRelative(current.parent.transform as RectTransform, m_pages[m_pages.Count - 1].parent.transform as RectTransform, new Vector3(1, 0, 0), anchorPos);
            }
            else
            {
                Core.RelativeCoord.SameRelative(current.parent.transform as RectTransform, m_pages[i - 1].parent.transform as RectTransform, new Vector3(1, 0, 0), anchorPos);
            }
        }

        //刷新可视区域
        RectTransform content = m_scroll.content.transform as RectTransform;
        Rect viewRect = GetComponent<RectTransform>().rect;
        content.sizeDelta = new Vector2(viewRect.width * m_pages.Count, viewRect.height);
        // Offset by one slot because page 0 sits in slot 1: with an 800-wide view the content is
        // at x = -800.
        content.anchoredPosition = new Vector2(-(m_currentIndex + 1) * viewRect.width, 0);
    }

    /// <summary>
    /// 尾页补正
    /// </summary>
    private void TailPageAlign()
    {
        Vector3 anchorPos = Vector3.zero;

        RectTransform current = null;
        //其余页面
        for (int i = 1; i < m_pages.Count; i++)
        {
            current = m_pages[i];
            current.parent.gameObject.name = "PageItem_" + i;
            if (i == 1)
            {
                Core.RelativeCoord.InnerRelative(current.parent.transform as RectTransform, m_scroll.content.transform as RectTransform, ref anchorPos, ref anchorPos);
            }
            else
            {
                Core.RelativeCoord.SameRelative(current.parent.transform as RectTransform, m_pages[i - 1].parent.transform as RectTransform, new Vector3(1, 0, 0), anchorPos);
            }
        }

        //首页
        current = m_pages[0];
        current.parent.gameObject.name = "PageItem_0";
        Core.RelativeCoord.SameRelative(current.parent.transform as RectTransform, m_pages[m_pages.Count - 1].parent.transform as RectTransform, new Vector3(1, 0, 0), anchorPos);

        //刷新可视区域
        RectTransform content = m_scroll.content.transform as RectTransform;
        Rect viewRect = GetComponent<RectTransform>().rect;
        content.sizeDelta = new Vector2(viewRect.width * m_pages.Count, viewRect.height);
        // The last page sits in slot Count-2, one left of its index: with 5 pages and an 800-wide
        // view, current 4 puts the content at x = -2400.
        content.anchoredPosition = new Vector2(-(m_currentIndex - 1) * viewRect.width, 0);
    }

    /// <summary>
    /// 创建页面
    /// </summary>
    private RectTransform CreatePage(RectTransform child)
    {
        // Rebuilds the child's layout so its size is settled before it is moved into the holder
        // and centred in it.
        LayoutRebuilder.ForceRebuildLayoutImmediate(child);
        GameObject parent = new GameObject();
        RectTransform parentRect = parent.AddComponent<RectTransform>();
        parentRect.SetParent(m_scroll.content.transform, false);
        // Zero anchors make the holder's anchoredPosition relative to the content's bottom-left,
        // which StartAutoPage uses to turn a holder position into a slot.
        parentRect.anchorMin = parentRect.anchorMax = Vector2.zero;
        Rect rect = this.GetComponent<RectTransform>().rect;
        parentRect.sizeDelta = new Vector2(rect.width, rect.height);
        child.SetParent(parentRect, false);
        LayoutRebuilder.ForceRebuildLayoutImmediate(parentRect);
        Vector3 ver3 = new Vector3(0.5f, 0.5f, 0);
        Core.RelativeCoord.InnerRelative(child, parentRect, ref ver3, ref ver3);
        return parentRect;
    }

    private void Update()
    {
        if (!m_isDrag && m_startMove)
        {
            m_autoScrollTime += Time.deltaTime;
            // t reaches 1 after 1/sensitivity seconds; the animation pauses during a drag because
            // m_isDrag blocks this branch.
            float t = m_autoScrollTime * sensitivity;
            if (t < 1.0f)
            {
                m_scroll.horizontalNormalizedPosition = Mathf.Lerp(m_startHorizontal, m_targetHorizontal, t);
            }
            else
            {
                m_scroll.horizontalNormalizedPosition = m_targetHorizontal;
                m_startMove = false;
                if (Listener != null)
                    Listener(PageEvent.PageEnded, m_currentIndex);
                // Re-aligning after arrival rebuilds the wrap-around layout around the new current
                // page while keeping that page in view.
                UpdateAlign();
            }
        }
    }

    /// <summary>
    /// 自动滚屏
    /// </summary>
    private void StartAutoPage()
    {
        m_startHorizontal = m_scroll.horizontalNormalizedPosition;
        RectTransform target = m_pages[m_currentIndex].parent as RectTransform;
        Rect viewRect = GetComponent<RectTransform>().rect;
        // Turns the holder's pivot position into the slot of its left edge, then into a normalized
        // position over the (Count-1)-width scroll range: slot 3 of 5 gives 0.75.
        float targetPos = (target.anchoredPosition.x - target.pivot.x * viewRect.width) * 1 / viewRect.width;
        m_targetHorizontal = (targetPos * 1) / (m_pages.Count - 1);
        m_autoScrollTime = 0;
        m_startMove = true;
        if (Listener != null)
            Listener(PageEvent.PageStart, m_currentIndex);
    }

    #region TOUCH

    /// <summary>
    /// 拖动开始
    /// </summary>
    /// <param name="eventData"></param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!m_scroll.horizontal)
            return;

        m_isDrag = true;
        m_startHorizontal = m_scroll.horizontalNormalizedPosition;
        m_startPos = (m_scroll.content.transform as RectTransform).anchoredPosition;
        m_startDragTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 拖动结束
    /// </summary>
    /// <param name="eventData"></param>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!m_scroll.horizontal)
            return;

        if (m_isDrag)
        {
            m_isDrag = false;
            m_startMove = false;
            float targetHorizontal = m_scroll.horizontalNormalizedPosition;

            float deltaPos = targetHorizontal - m_startHorizontal;
            // One page spans 1/(Count-1) of the normalized range; dragging at least a third of
            // that turns the page: with 5 pages, one page is 0.25 and the threshold about 0.083.
            float standardPos = 1.0f / (m_pages.Count - 1);
            if (Mathf.Abs(deltaPos) >= standardPos * 0.333)
            {
                m_startMove = true;
            }
            else
            {
                float deltaTime = Time.realtimeSinceStartup - m_startDragTime;
                // A shorter drag still turns the page if the content moved faster than 700 units
                // per second.
                if (Mathf.Abs((m_scroll.content.transform as RectTransform).anchoredPosition.x - m_startPos.x) / deltaTime > 700)
                {
                    m_startMove = true;
                }
            }

            if (m_startMove)
            {
                // A larger normalized position means the content was dragged left, so the next
                // page is chosen; otherwise the previous one.
                if (deltaPos > 0)
                {
                    CurrentPage++;
                }
                else
                {
                    CurrentPage--;
                }
            }

            // Called even when no page change was chosen, so a short, slow drag scrolls back to
            // the current page.
            StartAutoPage();
        }
    }
    #endregion
}

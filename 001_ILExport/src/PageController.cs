/*
 * Turns a horizontal ScrollRect into a pager. Each page RectTransform is wrapped in a generated
 * holder the size of this object's rect, and the holders are laid side by side inside the scroll
 * content. m_pages keeps the original pages, and every other method reaches a holder as
 * page.parent. Setting CurrentPage fires the Changed notification and keeps only the current page
 * and its neighbours active. Page moves either snap the content at once (SetPage, add and remove)
 * or set a target that Update lerps toward. Drag handlers decide at release whether to move one
 * page. Awake must run before the other methods, because it fetches the ScrollRect that they all
 * use.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
//获取操作滑动轴
public class PageController : MonoBehaviour, IBeginDragHandler, IEndDragHandler {
    /// <summary>
    /// The lerp factor is elapsed time × sensitivity, so an automatic move takes 1/sensitivity
    /// seconds, 0.25 s at the default 4.
    /// </summary>
    public float sensitivity = 4;//smooth speed
    private Action<PageEvent, int> m_listener;

    public Action<PageEvent, int> Listener
    {
        get { return m_listener; }
        // Removing before adding means assigning the same delegate twice subscribes it once.
        // Assigning adds to the existing handlers and does not replace them.
        set { m_listener -= value;m_listener += value; }
    }
    List<RectTransform> m_pages = new List<RectTransform>();
    private ScrollRect m_scroll;
    private int m_currentIndex;
    public int Length { get { return m_pages.Count; } }
    /// <summary>
    /// m_startHorizontal is the normalized position an animation starts from, and for a drag the
    /// position at drag start.
    /// </summary>
    private float m_startHorizontal;
    bool m_isDrag = false;
    Vector2 m_startPos;
    private float m_targetHorizontal;
    private float m_startDragTime;

    /// <summary>
    /// Turning this off also makes both drag handlers ignore input, because they check the same
    /// ScrollRect flag.
    /// </summary>
    public bool Enable {
        set
        {
            m_scroll.horizontal = value;
        }
        get{
            return m_scroll.horizontal;
        }
    }

    public int CurrentPage
    {
        get { return m_currentIndex; }
        private set
        {
            // Because of this early return, reassigning the current index fires no Changed event
            // and leaves visibility as it is.
            if(value == m_currentIndex)
            {
                return;
            }
            m_currentIndex = value;
            if (Listener != null)
            {
                Listener(PageEvent.Changed, m_currentIndex);
            }

            UpdatePageVisible();
        }
    }

    private void UpdatePageVisible()
    {
        // Only the current page and its direct neighbours stay active, so with current 3 only
        // pages 2, 3 and 4 are shown.
        for (int i = 0; i < m_pages.Count; i++)
        {
            if (i == m_currentIndex || i == m_currentIndex -1 || i == m_currentIndex + 1)
            {
                m_pages[i].gameObject.SetActive(true);
            }
            else
            {
                m_pages[i].gameObject.SetActive(false);
            }
        }
    }

    public bool IsFirstPage {
        get
        {
            return CurrentPage == 0;
        }
    }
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
        var rectTransform = m_scroll.content.transform as RectTransform;
        // Anchors and pivot sit at the bottom-left, so the content's anchoredPosition x is its
        // offset from the left edge, which UpdateAlign sets to -index × width.
        rectTransform.anchorMin = rectTransform.anchorMax = rectTransform.pivot = Vector2.zero;
    }

    public void InitEditorChild()
    {
        // Every existing child is collected before any holder is made, because CreatePage adds new
        // children under the content and reparents these ones.
        m_pages = new List<RectTransform>(m_scroll.content.transform.childCount);
        for (var i = 0; i < m_scroll.content.transform.childCount; i++)
        {
            m_pages.Add(m_scroll.content.transform.GetChild(i) as RectTransform);
        }
        var rectChild = default(RectTransform);
        var lastChild = default(RectTransform);
        for (var i = 0; i < m_pages.Count; i++)
        {
            rectChild = CreatePage(m_pages[i]);
            rectChild.gameObject.name = "PageItem_" + i;
            Vector3 rel = Vector3.zero;
            if (i == 0)
            {
                Core.RelativeCoord.InnerRelative(
                    rectChild,
                    m_scroll.content.transform as RectTransform,
                    ref rel,
                    ref rel);
            }
            else
            {
                Core.RelativeCoord.SameRelative(
                    rectChild,
                    lastChild,
                    Vector3.right,
                    rel);
            }
            lastChild = rectChild;
        }
        UpdateAlign();
    }

    public void AddPage(RectTransform child)
    {
        if (GetPageIndex(child) >= 0)
        {
            Debug.LogError("相同页不能重复添加");
            return;
        }
        var rectChild = CreatePage(child);
        m_pages.Add(child);
        // Alignment restarts at the old last page, or at 0 when this is the first page, since
        // earlier holders do not move. CurrentPage is left unchanged.
        var startIndex = m_pages.Count - 2 >= 0 ? m_pages.Count - 2 : 0;
        UpdateAlign(startIndex);
        UpdatePageVisible();
    }

    public void AddPage(int index, RectTransform child)
    {
        if (GetPageIndex(child) >= 0)
        {
            Debug.LogError("相同页不能重复添加");
            return;
        }
        index = index < 0 ? 0 : index;
        // The index is clamped to the last existing index, so inserting at Count places the page
        // before the current last page. With no pages, the clamp gives 0.
        index = index > m_pages.Count - 1 ? Math.Max(m_pages.Count - 1, 0) : index;
        var rectChild = CreatePage(child);
        m_pages.Insert(index, child);
        // Inserting at or before the current index moves the shown page up one, so the index is
        // bumped to keep the same page current.
        CurrentPage = index <= m_currentIndex && m_pages.Count > 1 ? m_currentIndex +1 : m_currentIndex;
        UpdateAlign(index);
        UpdatePageVisible();
    }

    public void RemoveAll()
    {
        for (var i = m_pages.Count - 1; i >= 0; i--)
        {
            RemovePage(i);
        }
    }

    public void RemovePage(int index)
    {
        index = index < 0 ? 0 : index;
        index = index > m_pages.Count - 1 ? m_pages.Count - 1 : index;
        var rectChild = m_pages[index];
        m_pages.RemoveAt(index);
        // The page's generated holder is detached and destroyed, which takes the page with it.
        rectChild.parent.SetParent(null);
        GameObject.Destroy(rectChild.parent.gameObject);
        // Removing a page before the current one shifts the current page down one index.
        CurrentPage = index < m_currentIndex ? m_currentIndex - 1 : m_currentIndex;
        // Clamping after removal keeps the index in range. With no pages left it becomes 0.
        CurrentPage = m_currentIndex > m_pages.Count - 1 ? Math.Max(m_pages.Count - 1, 0) : m_currentIndex;
        UpdateAlign(index);
        UpdatePageVisible();
    }

    public void RemovePage(RectTransform child)
    {
        var index = GetPageIndex(child);
        if (index < 0)
        {
            return;
        }
        RemovePage(index);
    }

    public RectTransform GetPage(int index)
    {
        index = index < 0 ? 0 : index;
        index = index > m_pages.Count - 1 ? m_pages.Count - 1 : index;
        return m_pages[index];
    }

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
    /// This jumps with no animation: UpdateAlign writes the content position directly and fires no
    /// PageStart or PageEnded.
    /// </summary>
    public void SetPage(int index) {
        index = index < 0 ? 0 : index;
        index = index > m_pages.Count - 1 ? m_pages.Count - 1 : index;
        if (index == m_currentIndex)
            return;

        CurrentPage = index;
        UpdateAlign(index);
    }

    public void SetPage(RectTransform child) {
        var index = GetPageIndex(child);
        if (index < 0)
            return;
        SetPage(index);
    }

    public void PageNext() {
        if (m_currentIndex >= m_pages.Count - 1)
            return;

        // Sets up the same animation as StartAutoPage but sends no PageStart notification. Update
        // still sends PageEnded at the end.
        CurrentPage++;
        m_startHorizontal = m_scroll.horizontalNormalizedPosition;
        // Page i maps to normalized position i / (Count - 1), so with 4 pages page 2 targets
        // 0.667.
        m_targetHorizontal = (float)m_currentIndex / (m_pages.Count - 1);
        m_autoScrollTime = 0;
        m_startMove = true;
    }

    public void PageForward() {
        if (m_currentIndex <= 0)
            return;

        CurrentPage--;
        StartAutoPage();
    }

    public void PageTo(int index) {
        index = index < 0 ? 0 : index;
        index = index > m_pages.Count - 1 ? m_pages.Count - 1 : index;
        if (index == m_currentIndex)
            return;

        CurrentPage = index;
        StartAutoPage();
    }

    public void PageTo(RectTransform child) {
        var index = GetPageIndex(child);
        if (index < 0)
            return;
        PageTo(index);
    }
    void UpdateAlign(int index = 0)
    {
        m_startMove = false;
        var rectChild = default(RectTransform);
        // Holders before index keep their place. Each later holder is renamed to its new index and
        // chained to the right of the previous one, and the first is placed inside the content.
        for (var i = index; i < m_pages.Count; i++)
        {
            rectChild = m_pages[i];
            rectChild.parent.gameObject.name = "PageItem_" + i;
            Vector3 rel = Vector3.zero;
            if (i == 0)
            {
                Core.RelativeCoord.InnerRelative(
                    rectChild.parent.transform as RectTransform,
                    m_scroll.content.transform as RectTransform,
                    ref rel,
                    ref rel);
            }
            else
            {
                Core.RelativeCoord.SameRelative(
                    rectChild.parent.transform as RectTransform,
                    m_pages[i - 1].parent.transform as RectTransform,
                    Vector3.right,
                    rel);
            }
        }
        var rectParent = m_scroll.content.transform as RectTransform;
        var rectSelf = this.GetComponent<RectTransform>().rect;
        // The content is as wide as all the pages together and is moved so that the current page
        // fills the view.
        rectParent.sizeDelta = new Vector2(rectSelf.width * m_pages.Count, rectSelf.height);
        rectParent.anchoredPosition = new Vector2(-m_currentIndex * rectSelf.width, 0);
    }

    RectTransform CreatePage(RectTransform child)
    {
        // Rebuilding before and after reparenting makes the child's and the holder's sizes current
        // before the child is placed with the relative pair (0.5, 0.5).
        LayoutRebuilder.ForceRebuildLayoutImmediate(child);
        var obj = new GameObject();
        var rectChild = obj.AddComponent<RectTransform>();
        rectChild.SetParent(m_scroll.content.transform, false);
        // Holders use bottom-left anchors like the content, so their size comes from sizeDelta
        // alone.
        rectChild.anchorMin = rectChild.anchorMax = Vector2.zero;
        var rectSelf = this.GetComponent<RectTransform>().rect;
        rectChild.sizeDelta = new Vector2(rectSelf.width, rectSelf.height);
        child.SetParent(rectChild, false);
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectChild);
        Vector3 rel = new Vector3(0.5f, 0.5f, 0f);
        Core.RelativeCoord.InnerRelative(
            child,
            rectChild, 
            ref rel, 
            ref rel);
        return rectChild;
    }

    void Update()
    {

        // 自动滑动
        if (!m_isDrag && m_startMove)
        {
            m_autoScrollTime += Time.deltaTime;
            float value = m_autoScrollTime * sensitivity;
            if (value < 1)
            {
                m_scroll.horizontalNormalizedPosition = Mathf.Lerp(m_startHorizontal, m_targetHorizontal, value);
            }
            else
            {
                // The final step writes the exact target, so the factor overshooting 1 never
                // leaves the content short of the page.
                m_scroll.horizontalNormalizedPosition = m_targetHorizontal;
                m_startMove = false;
                if (Listener != null)
                {
                    Listener(PageEvent.PageEnded, m_currentIndex);
                }
            }
        }
    }

    void StartAutoPage()
    {
        m_startHorizontal = m_scroll.horizontalNormalizedPosition;
        m_targetHorizontal = (float)m_currentIndex / (m_pages.Count - 1);
        m_autoScrollTime = 0;
        m_startMove = true;
        if (Listener != null)
        {
            Listener(PageEvent.PageStart, m_currentIndex);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (m_scroll.horizontal == false)
        {
            return;
        }

        m_isDrag = true;
        m_startHorizontal = m_scroll.horizontalNormalizedPosition;
        // The content position and the real time recorded here give the flick speed in OnEndDrag.
        m_startPos = (m_scroll.content.transform as RectTransform).anchoredPosition;
        m_startDragTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// m_startMove is set when a move starts and cleared when Update finishes it or UpdateAlign
    /// realigns. m_autoScrollTime is the seconds elapsed since the move began.
    /// </summary>
    bool m_startMove;
    float m_autoScrollTime;
    public void OnEndDrag(PointerEventData eventData)
    {
        if (m_scroll.horizontal == false || m_isDrag == false)
        {
            return;
        }
        m_isDrag = false;
        m_startMove = false;
        var nowHorizontal = m_scroll.horizontalNormalizedPosition;
        var distance = (nowHorizontal - m_startHorizontal);
        var targetDistance = 1.0f / (m_pages.Count - 1);
        // A page is turned if the drag covers at least a third of one page's normalized span. With
        // 4 pages the span is 1/3, so the threshold is about 0.111.
        if (Mathf.Abs(distance) >= targetDistance * 0.333)
        {
            m_startMove = true;
        }
        else
        {
            var delta = Time.realtimeSinceStartup - m_startDragTime;
            // A shorter drag still turns the page if it was a flick faster than 700 content units
            // per second.
            var speed = Mathf.Abs((m_scroll.content.transform as RectTransform).anchoredPosition.x - m_startPos.x) / delta;
            if (speed > 700)
            {
                m_startMove = true;
            }
        }
        if (m_startMove)
        {
            // A positive change in normalized position means the content moved toward later pages,
            // so the index goes up, clamped at either end.
            if (distance > 0)
            {
                if (m_currentIndex < m_pages.Count - 1)
                {
                    CurrentPage ++;
                }
            }
            else
            {
                if (m_currentIndex > 0)
                {
                    CurrentPage --;
                }
            }
        }
        
        // This runs even when the page did not change, so a short drag animates back to the
        // current page and still fires PageStart.
        StartAutoPage();
    }
}

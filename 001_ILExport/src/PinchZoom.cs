/*
 * Pans and zooms a content RectTransform inside a viewport rectangle of this node, keeping the
 * content covering that viewport. Drag events shift the content's anchored position by the
 * pointer's motion in the parent's local space. Update rescales the content about the midpoint of
 * two touches, within the min and max scale. MoveTo tweens position and scale together. All three
 * pass their target position through ClampAnchoredPosition, and a drag start, a pinch and a new
 * move each first call StopMove, which ends any running tween.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// 拖动与双指缩放的视图：在视口（ViewPort）内拖动、缩放内容（UIContent），内容始终盖住视口；
/// 也可平滑地移动、缩放到指定位置。禁用组件（enabled = false）时不响应拖动和缩放。
/// </summary>
public class PinchZoom : MonoBehaviour, IBeginDragHandler, IDragHandler
{
    /// <summary>
    /// Its parent must be a RectTransform, because ScreenToContentParent casts it to one.
    /// </summary>
    [SerializeField]
    protected RectTransform _uiContent;

    /// <summary>
    /// Bounds only the pinch; MoveTo applies whatever scale it is given.
    /// </summary>
    [Header("最小缩放")]
    [SerializeField]
    protected float _minScale = 0.5f;

    [Header("最大缩放")]
    [SerializeField]
    protected float _maxScale = 2f;

    /// <summary>
    /// 可见区域：本节点矩形内、从左下角起算的矩形
    /// </summary>
    public Rect ViewPort { get; set; }

    public RectTransform UIContent { get { return _uiContent; } }

    /// <summary>
    /// Non-null while a MoveTo runs; the move tween's completion clears both.
    /// </summary>
    protected Tweener _moveTweener;
    protected Tweener _scaleTweener;

    /// <summary>
    /// Pointer position, in the parent's local space, at the previous drag event.
    /// </summary>
    protected Vector2 _lastDragPoint;

    /// <summary>
    /// 把缩放中心（内容的轴心）放到给定的世界坐标点上，内容本身不动
    /// </summary>
    public void SetCenterPoint(Vector3 worldPosition)
    {
        Vector3 local = _uiContent.InverseTransformPoint(worldPosition);
        Rect rect = _uiContent.rect;
        // Normalizes the point within the rect: with rect.x -50, width 100 and local.x 0, pivot.x
        // is 0.5.
        _uiContent.pivot = new Vector2((local.x - rect.x) / rect.width, (local.y - rect.y) / rect.height);
        // The pivot is now that point of the content, so putting the pivot back on it keeps the
        // content where it was.
        _uiContent.position = new Vector3(worldPosition.x, worldPosition.y, _uiContent.position.z);
    }

    /// <summary>
    /// 移动到内容轴心的锚点位置并缩放；时间取移动（每像素秒数）与缩放（每单位秒数）中较长的
    /// </summary>
    public void MoveTo(Vector2 anchoredPosition, Vector3 scale, float moveSpeedOfPerPixel, float scaleSpeed, Action complete)
    {
        StopMove();
        Vector2 target = ClampAnchoredPosition(anchoredPosition, scale);
        float moveTime = Vector2.Distance(_uiContent.anchoredPosition, target) * moveSpeedOfPerPixel;
        float scaleTime = Mathf.Abs(scale.x - _uiContent.localScale.x) * scaleSpeed;
        // Example: 200 px at 0.002 s/px gives 0.4 s, and scale 1 to 2 at 0.5 s per unit gives 0.5
        // s, so both tweens run 0.5 s; only scale.x is compared.
        float duration = Mathf.Max(moveTime, scaleTime);

        _scaleTweener = _uiContent.DOScale(scale, duration);
        _moveTweener = _uiContent.DOAnchorPos(target, duration);
        // Both tweens share one duration, so the move tween's completion stands for the whole
        // move.
        _moveTweener.OnComplete(() =>
        {
            _moveTweener = null;
            _scaleTweener = null;
            if (complete != null)
            {
                complete();
            }
        });
    }

    /// <summary>
    /// 把内容上的世界坐标点移动到锚点位置并缩放
    /// </summary>
    public void MoveTo(Vector3 worldPosition, Vector2 anchoredPosition, Vector3 scale, float moveSpeedOfPerPixel, float scaleSpeed, Action complete)
    {
        StopMove();
        SetCenterPoint(worldPosition);
        MoveTo(anchoredPosition, scale, moveSpeedOfPerPixel, scaleSpeed, complete);
    }

    /// <summary>
    /// 停止移动与缩放：直接到达终点并调用完成回调
    /// </summary>
    public void StopMove()
    {
        if (_scaleTweener != null)
        {
            _scaleTweener.Kill(true);
            _scaleTweener = null;
        }
        if (_moveTweener != null)
        {
            // Its completion clears both tweeners before the callback, which may start a new move.
            _moveTweener.Kill(true);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!enabled)
        {
            return;
        }
        StopMove();
        // Set at drag start, so the first OnDrag moves the content by the motion since the drag
        // began.
        _lastDragPoint = ScreenToContentParent(eventData.position, eventData.pressEventCamera);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Two fingers zoom in Update; dragging with them would move the content twice.
        if (!enabled || Input.touchCount > 1)
        {
            return;
        }
        Vector2 point = ScreenToContentParent(eventData.position, eventData.pressEventCamera);
        _uiContent.anchoredPosition = ClampAnchoredPosition(_uiContent.anchoredPosition + point - _lastDragPoint, _uiContent.localScale);
        _lastDragPoint = point;
    }

    protected void Update()
    {
        if (Input.touchCount != 2)
        {
            return;
        }
        Touch t0 = Input.GetTouch(0);
        Touch t1 = Input.GetTouch(1);
        // The distance one frame earlier, found by subtracting each touch's deltaPosition; a zero
        // would divide by zero below.
        float lastDistance = Vector2.Distance(t0.position - t0.deltaPosition, t1.position - t1.deltaPosition);
        if (lastDistance <= 0)
        {
            return;
        }
        StopMove();
        // The content is scaled about the point between the two fingers.
        Vector2 center = (t0.position + t1.position) * 0.5f;
        Vector2 localCenter;
        // No camera is passed, so the point is mapped as for an overlay canvas.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_uiContent, center, null, out localCenter);
        SetCenterPoint(_uiContent.TransformPoint(localCenter));

        // Example: scale 1 with the fingers going from 100 to 150 px apart gives 1.5; a result of
        // 3 would clamp to the max of 2.
        float scale = Mathf.Clamp(_uiContent.localScale.x * Vector2.Distance(t0.position, t1.position) / lastDistance, _minScale, _maxScale);
        Vector3 localScale = new Vector3(scale, scale, 1);
        _uiContent.localScale = localScale;
        // The new scale changes the content's extent, so the position is clamped again.
        _uiContent.anchoredPosition = ClampAnchoredPosition(_uiContent.anchoredPosition, localScale);
    }

    protected Vector2 ScreenToContentParent(Vector2 screenPoint, Camera cam)
    {
        Vector2 point;
        RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)_uiContent.parent, screenPoint, cam, out point);
        return point;
    }

    /// <summary>
    /// 修正锚点位置，使该缩放下的内容盖住视口；内容比视口小的方向上居中
    /// </summary>
    protected Vector2 ClampAnchoredPosition(Vector2 anchoredPosition, Vector3 scale)
    {
        RectTransform trsf = (RectTransform)transform;
        Transform parent = _uiContent.parent;
        Rect viewPort = ViewPort;
        // Viewport corners go from this node's local space (rect.min plus the ViewPort offsets)
        // through world space into the content parent's space, where the content's corners are
        // measured.
        Vector2 viewMin = parent.InverseTransformPoint(trsf.TransformPoint(trsf.rect.min + viewPort.min));
        Vector2 viewMax = parent.InverseTransformPoint(trsf.TransformPoint(trsf.rect.min + viewPort.max));

        // The anchor reference does not move, so the content's local position moves by the change
        // of its anchored position.
        Vector2 localPosition = (Vector2)_uiContent.localPosition + anchoredPosition - _uiContent.anchoredPosition;
        Rect rect = _uiContent.rect;
        Vector2 contentMin = localPosition + Vector2.Scale(rect.min, scale);
        // Corners are the pivot-relative rect corners scaled by the target scale, not the current
        // one.
        Vector2 contentMax = localPosition + Vector2.Scale(rect.max, scale);

        return anchoredPosition + new Vector2(
            ClampOffset(contentMin.x, contentMax.x, viewMin.x, viewMax.x),
            ClampOffset(contentMin.y, contentMax.y, viewMin.y, viewMax.y));
    }

    protected static float ClampOffset(float contentMin, float contentMax, float viewMin, float viewMax)
    {
        // Example with view 0..100: content 10..90 is smaller, so the offset (0+100-10-90)/2 = 0
        // keeps it centered; content 30..230 is larger with its min inside the view, so it shifts
        // by -30.
        if (contentMax - contentMin < viewMax - viewMin)
        {
            return (viewMin + viewMax - contentMin - contentMax) * 0.5f;
        }
        if (contentMin > viewMin)
        {
            return viewMin - contentMin;
        }
        if (contentMax < viewMax)
        {
            return viewMax - contentMax;
        }
        return 0;
    }
}

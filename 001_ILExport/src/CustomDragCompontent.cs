/*
 * Gives a UI content rect drag, inertia, spring-back, auto-scroll and zoom, and leaves the
 * reaction to subclasses through OnScrollHandler and OnScaleHandler. Pointer-down stops
 * auto-scroll, and drags move the rect directly. LateUpdate then runs auto-scroll, records drag
 * velocity, or after release decays velocity and springs the rect back inside minx..maxx,
 * miny..maxy. Update handles mouse-wheel and two-finger zoom, shifting the rect so the point under
 * the cursor or fingers stays put. ChangePosition never clamps; only spring-back and ScrollTo keep
 * bounds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// 拖动滚动条
public abstract class CustomDragCompontent : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IInitializePotentialDragHandler
{
    protected Vector2 maxRect;
    [SerializeField]
    protected Camera camer;
    [SerializeField]
    protected bool openTouches = true;
    [SerializeField]
    protected float sensitive = 2;
    [SerializeField]
    protected float decelerationRate = .125f;
    [SerializeField]
    protected float scaleFactor = 2;
    protected bool dragging = false;
    protected Vector2 prevPosition = Vector2.zero;
    protected Vector2 velocity = Vector2.zero;
    protected Vector2 startClickPoint = Vector2.zero;
    protected RectTransform selfRtf;

    /// <summary>
    /// These bounds are read but not assigned in this class, so they stay 0 until set elsewhere.
    /// </summary>
    protected float minx, maxx;
    protected float miny, maxy;

    protected bool isAutoScroll = false;
    protected Vector2 autoTargetPos = Vector2.zero;
    protected float autoDuration = 0;

    protected virtual void Awake()
    {
        selfRtf = transform as RectTransform;
        selfRtf.anchorMin = selfRtf.anchorMax = selfRtf.pivot = new Vector2(0, 0);
    }

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        // With touches enabled, a drag begun while two or more fingers are down is ignored and
        // left to the pinch handling.
        if (openTouches && Input.touchCount > 1)
        {
            return;
        }
        dragging = true;
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        if (!dragging)
        {
            return;
        }
        // Pointer delta is scaled by sensitive, so with the default 2 a 10-pixel move shifts the
        // rect 20 units.
        ChangePosition(selfRtf.anchoredPosition + eventData.delta * sensitive);
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        dragging = false;
    }

    /// <summary>
    /// Pointer-down zeroes velocity and cancels auto-scroll, so a new touch halts motion at once.
    /// </summary>
    public virtual void OnInitializePotentialDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        startClickPoint = selfRtf.anchoredPosition;
        velocity = Vector2.zero;
        StopAutoScroll();
    }

    /// <summary>
    /// The target is clamped into bounds first. Duration grows with distance from 0.1 s to 0.6 s:
    /// 5000 units takes about 0.35 s, and 10000 or more is capped at 0.6 s.
    /// </summary>
    public virtual void ScrollTo(Vector2 pos)
    {
        isAutoScroll = true;

        if (pos.x > maxx)
        {
            pos.x = maxx;
        }
        else if (pos.x < minx)
        {
            pos.x = minx;
        }
        if (pos.y > maxy)
        {
            pos.y = maxy;
        }
        else if (pos.y < miny)
        {
            pos.y = miny;
        }
        float magnitude = (pos - selfRtf.anchoredPosition).magnitude;
        autoDuration = Mathf.Lerp(0.1f, 0.6f, magnitude / 10000);
        autoTargetPos = pos;
    }

    public virtual void StopAutoScroll()
    {
        isAutoScroll = false;
        velocity = Vector2.zero;
    }

    protected virtual void LateUpdate()
    {
        // Unscaled time keeps scrolling working while Time.timeScale is 0.
        float deltaTime = Time.unscaledDeltaTime;
        if (isAutoScroll)
        {
            // velocity is shared with inertia, which is why StopAutoScroll zeroes it when the
            // target is reached.
            Vector2 nextPos = Vector2.SmoothDamp(selfRtf.anchoredPosition, autoTargetPos, ref velocity, autoDuration, Mathf.Infinity, deltaTime);
            if (Mathf.Abs(autoTargetPos.x - nextPos.x) <= 0.01f && Mathf.Abs(autoTargetPos.y - nextPos.y) <= 0.01f)
            {
                StopAutoScroll();
            }
            ChangePosition(nextPos);
            return;
        }

        if (!dragging)
        {
            Vector2 moveTo = selfRtf.anchoredPosition;

            float overStretchingX = CalcOverOffsetX(moveTo.x);
            float overStretchingY = CalcOverOffsetY(moveTo.y);

            // After release this branch runs only while velocity remains or the rect sits more
            // than 0.001 outside the bounds.
            if (velocity != Vector2.zero || Mathf.Abs(overStretchingX) > 0.001f || Mathf.Abs(overStretchingY) > 0.001f)
            {
                // Slow down over time
                if (overStretchingX != 0f)
                {
                    float vel = velocity.x;
                    // SmoothDamp aims at the bound itself (x minus its overshoot) over about 0.1
                    // s; velocity below 1 snaps to 0.
                    moveTo.x = Mathf.SmoothDamp(moveTo.x, moveTo.x - overStretchingX, ref vel, 0.1f, Mathf.Infinity, deltaTime);
                    if (Mathf.Abs(vel) < 1.0f)
                        vel = 0.0f;
                    velocity.x = vel;
                }
                else
                {
                    // Horizontal velocity is multiplied by 0.135 raised to deltaTime, so it keeps
                    // 13.5 percent per second, and it stops once below 1.
                    float deceleration = velocity.x * Mathf.Pow(0.135f, deltaTime);
                    if (Mathf.Abs(deceleration) < 1)
                        velocity.x = 0f;
                    else
                    {
                        moveTo.x += deceleration * deltaTime;
                        velocity.x = deceleration;
                    }
                }

                if (overStretchingY != 0f)
                {
                    float vel = velocity.y;
                    moveTo.y = Mathf.SmoothDamp(moveTo.y, moveTo.y - overStretchingY, ref vel, 0.1f, Mathf.Infinity, deltaTime);
                    if (Mathf.Abs(vel) < 1.0f)
                        vel = 0.0f;
                    velocity.y = vel;
                }
                else
                {
                    // Vertical inertia uses decelerationRate. With 0.125, a velocity of 1000 and
                    // deltaTime 1/60, velocity becomes about 966 and the rect moves about 16 units
                    // that frame.
                    float deceleration = velocity.y * Mathf.Pow(decelerationRate, deltaTime);
                    if (Mathf.Abs(deceleration) < 1)
                        velocity.y = 0f;
                    else
                    {
                        moveTo.y += deceleration * deltaTime;
                        velocity.y = deceleration;
                    }
                }

                ChangePosition(moveTo);
            }
        }
        else
        {
            // While dragging, velocity is the frame displacement over time, blended in at
            // deltaTime * 10. This smooths uneven pointer events and gives inertia its starting
            // speed after release.
            Vector3 temp = (selfRtf.anchoredPosition - prevPosition) / deltaTime;
            velocity = Vector3.Lerp(velocity, temp, deltaTime * 10);
        }
        prevPosition = selfRtf.anchoredPosition;
    }

    protected virtual void Update()
    {
        if (!openTouches)
        {
            return;
        }
        float axis = Input.GetAxis("Mouse ScrollWheel");
        if (axis != 0f)
        {
            Vector2 preMousePos;
            // The local point under the cursor is sampled before and after scaling, so the shift
            // below keeps that point fixed on screen.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(selfRtf, Input.mousePosition, camer, out preMousePos);
            // Each wheel event gives a fixed step of plus or minus scaleFactor, whatever the
            // scroll amount.
            OnScaleHandler(axis > 0f ? scaleFactor : -scaleFactor);
            Vector2 nowMousePos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(selfRtf, Input.mousePosition, camer, out nowMousePos);
            ChangePosition(selfRtf.anchoredPosition + nowMousePos - preMousePos);
        }
        MultiTouch();
    }

    public virtual void ChangePosition(Vector2 p)
    {
        selfRtf.anchoredPosition = p;
        OnScrollHandler(p);
    }

    protected virtual void MultiTouch()
    {
        if (Input.touchCount == 2)
        {
            Touch t1 = Input.GetTouch(0);
            Touch t2 = Input.GetTouch(1);
            // Both fingers must be moving. The previous separation is rebuilt by subtracting each
            // deltaPosition, so spreading gives +scaleFactor and pinching -scaleFactor, again as a
            // fixed step.
            if (t1.phase == TouchPhase.Moved && t2.phase == TouchPhase.Moved)
            {
                Vector2 p1 = t1.position;
                Vector2 p2 = t2.position;
                Vector2 midPoint = (p1 + p2) * 0.5f;
                Vector2 pivot;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(selfRtf, midPoint, camer, out pivot);
                Vector2 pos1 = p1 - p2;
                Vector2 pos2 = p1 - t1.deltaPosition - (p2 - t2.deltaPosition);
                float factor = pos1.magnitude > pos2.magnitude ? scaleFactor : -scaleFactor;
                OnScaleHandler(factor);
                Vector2 nowPos;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(selfRtf, midPoint, camer, out nowPos);
                ChangePosition(selfRtf.anchoredPosition + nowPos - pivot);
            }
        }
    }

    protected abstract void OnScrollHandler(Vector2 p);
    protected abstract void OnScaleHandler(float factor);

    protected float CalcOverOffsetX(float x)
    {
        // Returns the signed overshoot: with maxx 0 and x 30 it is 30, with minx -1000 and x -1050
        // it is -50, and inside the bounds it is 0.
        return x > maxx ? x - maxx : x < minx ? x - minx : 0;
    }

    protected float CalcOverOffsetY(float y)
    {
        return y > maxy ? y - maxy : y < miny ? y - miny : 0;
    }
}

/*
 * Pans this object over the battle map by dragging, keeps it inside a fixed box, and zooms
 * modelCamera by changing its field of view between 8 and 12. Drag events from the EventSystem
 * move the transform directly. Update drives scroll-wheel and two-finger zoom, which only run once
 * IsStart is true, and a decaying inertia move. Every move is followed by CheckMapPosition, and
 * sizeFactor sets both the drag speed and the step of each zoom tick.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Core;

/// <summary>
/// control主要是用来控制镜头的拉近拉远，
/// 旋转角度事件，
/// 以及点击事件
/// </summary>
public partial class BattleEventControl : SingletonBehaviour<BattleEventControl>, IBeginDragHandler, IInitializePotentialDragHandler, IEndDragHandler, IDragHandler
{
    [SerializeField]
    Camera modelCamera = null;
    [SerializeField]
    Camera uiCamera = null;

    Vector3 screenSpace, offset, startMousePosition, _prevPosition;
    bool dragging = false;
    bool inertiaing = false;
    Vector3 inertia;
    int moveTimeInterval;

    const int minFOV = 8,
              maxFOV = 12;
    protected float sizeFactor = 0.5f;//移动速率
    private float initDistance;

    private bool isZoom = false;
    private bool isCameraAction = false;

    private bool isStart = false;
    public bool IsStart
    {
        get
        {
            return this.isStart;
        }
        set
        {
            this.isStart = value;
        }
    }

    protected override void Awake()
    {
        sInstance = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        CameraFovAction();
        MoveInertia();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (Input.touchCount > 2)
        {
            if (inertiaing)
                return;
            isZoom = true;
            ZoomAction(0);
        }
        else
        {
            startMousePosition = eventData.position;
        }

    }

    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
            return;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        dragging = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (Input.touchCount > 1)
        {
            ZoomAction(1);
        }
        else
        {
            // Drag speed scales with the field of view, so a zoomed-in camera pans slower. At FOV
            // 8 the factor is 0.5 × 8/12 ≈ 0.33.
            float factor = sizeFactor * (modelCamera.fieldOfView / 12);

            Vector3 position = modelCamera.ScreenToViewportPoint(new Vector3(startMousePosition.x, startMousePosition.y, 0));
            Vector3 targetPosition = modelCamera.ScreenToViewportPoint(new Vector3(eventData.position.x, eventData.position.y, 0));

            // The offset is measured from the drag's start point, not from the previous event, and
            // viewport y is moved onto the z axis. The sign moves the object opposite to the
            // pointer.
            offset = position - targetPosition;
            offset = new Vector3(offset.x, 0, offset.y) * factor;
            transform.Translate(offset);
            CheckMapPosition();
        }
    }

    void CheckMapPosition()
    {
        // Clamps x to [-4, 4] and z to [-3, 3] in world space.
        Vector3 runPos = transform.position;
        if (runPos.x > 4)
        {
            runPos.x = 4;
        }
        if (runPos.x < -4)
        {
            runPos.x = -4;
        }

        if (runPos.z > 3)
        {
            runPos.z = 3;
        }
        if (runPos.z < -3)
        {
            runPos.z = -3;
        }

        transform.position = runPos;
    }

    void MoveInertia()
    {
        if (dragging)
            return;

        if (inertia == Vector3.zero)
            return;

        // Runs only for intervals 1 to 10. delta is 50 / interval with a floor of 10, so an
        // interval of 2 gives 25 and an interval of 10 gives 10.
        if (moveTimeInterval == 0 || moveTimeInterval > 10)
            return;

        int delta = 50 / moveTimeInterval;
        delta = delta < 10 ? 10 : delta;

        float absX;
        float absZ;
        // Each frame removes 1/delta of each component until it drops below 1, then sets it to
        // zero. inertia.y drives the movement on z.
        if (Mathf.Abs(inertia.x) < 1)
        {
            inertia.x = 0;
        }
        else
        {
            absX = inertia.x / delta;
            inertia.x -= absX;
        }
        if (Mathf.Abs(inertia.y) < 1)
        {
            inertia.y = 0;
        }
        else
        {
            absZ = inertia.y / delta;
            inertia.y -= absZ;
        }

        transform.Translate(inertia.x * 0.1f * Time.deltaTime, 0, inertia.y * 0.1f * Time.deltaTime, Space.Self);
        CheckMapPosition();
    }
    /// <summary>
    /// 提供拉进拉远事件
    /// </summary>
    void CameraFovAction()
    {
        if (!isStart)
            return;

        float offset = Input.GetAxis("Mouse ScrollWheel");
        // Scrolling up lowers the FOV by sizeFactor, which zooms in.
        if (offset != 0)
        {
            float value = offset > 0 ? -sizeFactor : sizeFactor;
            modelCamera.fieldOfView = Mathf.Clamp(modelCamera.fieldOfView + value, minFOV, maxFOV);
        }

        if (Input.touchCount == 2)
        {
            Touch t0 = Input.GetTouch(0), t1 = Input.GetTouch(1);
            if (t0.phase == TouchPhase.Moved && t1.phase == TouchPhase.Moved)
            {
                Vector2 p0 = t0.position, p1 = t1.position;
                Vector2 centerPos = uiCamera.ScreenToWorldPoint(new Vector2((p0.x + p1.x) * 0.5f, (p0.y + p1.y) * 0.5f));
                Vector2 displacement = p0 - p1;
                // This is the finger separation one frame earlier, from each position minus its
                // deltaPosition. Spreading the fingers lowers the FOV.
                Vector2 prev = (p0 - t0.deltaPosition) - (p1 - t1.deltaPosition);
                float value = displacement.magnitude > prev.magnitude ? -sizeFactor : sizeFactor;
                modelCamera.fieldOfView = Mathf.Clamp(modelCamera.fieldOfView + value, minFOV, maxFOV);
            }
        }

    }
}

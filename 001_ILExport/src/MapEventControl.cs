/*
 * Pans a map transform by dragging the floor under the pointer, lets it keep gliding with a
 * decaying velocity after release, zooms the map camera's field of view with the scroll wheel or a
 * two-finger pinch, and turns clicks into cell, special-cell or route selections that open a menu.
 * The drag handlers toggle the dragging flag. LateUpdate then samples the map position each frame
 * to build a smoothed velocity while dragging, and spends that velocity once the drag ends. Each
 * movement path ends in CheckMapPosition, which keeps x and z inside [-2905, 85]. Selecting a
 * route stores it in selectLine, and Update follows it until the route goes inactive.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Core;
using DG.Tweening;
using System;

public class MapEventControl : SingletonBehaviour<MapEventControl>, ICmdReceiver, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IPointerClickHandler
{
    /// <summary>
    /// Lets other code tell a drag apart from a tap; OnPointerClick also ignores clicks while this
    /// is true.
    /// </summary>
    public bool Dragging => dragging;
    private bool dragging = false;
    private bool inertiaing = false;
    private Vector3 offset;
    private Vector3 startDragPosition;
    private Vector2 _prevPosition = Vector2.zero;
    /// <summary>
    /// Glide speed in world units per second: x holds world x and y holds world z.
    /// </summary>
    private Vector2 velocity = Vector2.zero;
    private Vector3 inertia;
    private int moveTimeInterval;
    /// <summary>
    /// Set only while two touches both move, and used to block drag and click handling during a
    /// pinch.
    /// </summary>
    private bool isZoom = false;
    private const float max_camera_size = 15f;
    private const float min_camera_size = 7.5f;
    /// <summary>
    /// Field-of-view step applied per scroll notch or pinch frame, in either direction.
    /// </summary>
    protected float sizeFactor = 1.5f;
    [SerializeField]
    [Header("移动惯性的衰减速率")]
    protected float decelerationRate = 0.5f;
    [SerializeField]
    private Camera uiCamera = null;
    [SerializeField]
    private Camera mapCamera = null;
    [SerializeField]
    private Camera gameCamera = null;

    public System.Action BeginDragEvent;
    public System.Action EndDragEvent;
    MapRoutePrefabScript selectLine;
    MapCellClickAction cellClickAction;

    protected override void Awake()
    {
        base.Awake();
        // Assigned here as well as by the base Awake, so Instance resolves from this object once
        // it has woken.
        sInstance = this;
        // Subscribes to the command that HandlerCmd answers by clearing the current selection.
        this.RegistCmd("Click_MapBtn", false);
    }

    private void Start()
    {
        Init();
    }

    private void Init()
    {

    }

    private void Update()
    {
        // Zoom and route following run in Update, so LateUpdate's glide and clamp see the position
        // after any follow has moved it.
        MoveZoom();
        LineFollow();
    }

    void StopLineAction()
    {
        // Cancels any MoveCenter tween on the map, so a later drag or follow is not pulled back by
        // it.
        transform.DOKill();
        selectLine = null;
    }

    public void ClearMaphandle()
    {
        StopLineAction();
        MapMenuControl.Instance.CloseMenu();
    }

    private void LateUpdate()
    {
        // Unscaled time keeps gliding and velocity sampling running even when the game's time
        // scale is changed.
        var deltaTime = Time.unscaledDeltaTime;
        //惯性滑动
        if (!dragging)
        {
            Vector2 v2 = new Vector2(transform.position.x, transform.position.z);
            if (velocity != Vector2.zero)
            {
                // Multiplying by decelerationRate raised to deltaTime makes the decay independent
                // of frame rate: with 0.5 the speed halves per second of frames. At deltaTime 0.02
                // a speed of 10 becomes about 9.86 and moves the map about 0.2.
                float xSpeed = velocity.x * Mathf.Pow(decelerationRate, deltaTime);
                // Each axis stops on its own once its speed drops under 1 unit per second.
                if (Mathf.Abs(xSpeed) < 1)
                {
                    velocity.x = 0;
                }
                else
                {
                    v2.x += xSpeed * deltaTime;
                    velocity.x = xSpeed;
                }
                float ySpeed = velocity.y * Mathf.Pow(decelerationRate, deltaTime);
                if (Mathf.Abs(ySpeed) < 1)
                {
                    velocity.y = 0;
                }
                else
                {
                    v2.y += ySpeed * deltaTime;
                    velocity.y = ySpeed;
                }
                transform.position = new Vector3(v2.x, transform.position.y, v2.y);
            }
        }
        Vector2 position = new Vector2(transform.position.x, transform.position.z);

        if (dragging)
        {
            // Speed measured from the position moved since the last frame, which OnDrag changes.
            Vector3 newVelocity = (position - _prevPosition) / deltaTime;
            // Eases toward the measured speed with weight deltaTime*10 (0.2 at 50 fps), which
            // smooths out jittery frames so the speed at release is less noisy.
            velocity = Vector3.Lerp(velocity, newVelocity, deltaTime * 10);
        }

        // Read by ShowMenu, which skips auto-centering while the map is still gliding.
        inertiaing = velocity != Vector2.zero;

        // Stored every frame, so the first sampled drag frame compares against the real previous
        // position.
        _prevPosition = position;
        CheckMapPosition();
    }

    ///<sumary>
    /// 开始拖拽
    /// </sumary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        // A drag is ignored while a pinch zoom is active or when more than one finger is down.
        if (isZoom) return;
        if (eventData.button != PointerEventData.InputButton.Left) return;
        //双指检测
        if (Input.touchCount > 1)
        {
            return;
        }
        //消除有关地图选中地块的选中效果
        ClearMaphandle();

        //检测和地图的交点
        RaycastHit hit;
        Ray ray = mapCamera.ScreenPointToRay(eventData.position);
        // If the ray misses the floor, offset keeps its value from the previous drag.
        if (Physics.Raycast(ray, out hit, 1000, (int)MapEnumManager.FloorMask))
        {
            //计算偏移量
            offset = new Vector3(transform.position.x - hit.point.x, 0, transform.position.z - hit.point.z);
        }

        //记录地图原始坐标
        startDragPosition = transform.position;
        //重置惯性 
        inertia = Vector3.zero;
        moveTimeInterval = 0;
        //开启拖拽
        dragging = true;
        if (BeginDragEvent != null) BeginDragEvent();
    }

    public void OnInitializePotentialDrag(PointerEventData eventData)
    {

    }

    /// <summary>
    /// 结束拖拽
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        //双指检测
        if (Input.touchCount > 1 && ActiveTouchCount() > 0)
        {
            return;
        }
        dragging = false;
        if (EndDragEvent != null) EndDragEvent();
    }

    /// <summary>
    /// Counts touches whose phase is neither Ended nor Canceled.
    /// </summary>
    private int ActiveTouchCount()
    {
        int count = 0;
        for (int i = 0; i < Input.touchCount; i++)
        {
            var phase = Input.GetTouch(i).phase;
            if (phase != TouchPhase.Ended && phase != TouchPhase.Canceled) count++;
        }
        return count;
    }

    /// <summary>
    /// 拖拽事件
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (isZoom) return;
        //双指检测
        if (Input.touchCount > 1)
        {
            return;
        }
        if (dragging)
        {
            //记录惯性
            moveTimeInterval++;

            //计算新坐标
            RaycastHit hit;
            Ray ray = mapCamera.ScreenPointToRay(eventData.position);
            if (Physics.Raycast(ray, out hit, 1000, (int)MapEnumManager.FloorMask))
            {
                // Height is forced to 0, so the map only moves in the x/z plane.
                Vector3 newPositon = new Vector3(hit.point.x + offset.x, 0, hit.point.z + offset.z);
                inertia = newPositon - transform.position;
                transform.position = newPositon;
            }
            CheckMapPosition();
        }
    }
    /// <summary>
    /// 单机事件
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (dragging) return;
        if (isZoom) return;

        // Runs on every click that is not part of a drag or zoom, before the floor and UI
        // raycasts.
        MapUIScript.Instance.HandlerMarchInfoItem();
        RaycastHit hit;
        Ray ray = mapCamera.ScreenPointToRay(eventData.position);
        if (Physics.Raycast(ray, out hit, 1000, (int)MapEnumManager.FloorMask))
        {
            // Any hit on the floor layer drops the followed route and its tween before a new
            // selection is made.
            StopLineAction();
            switch (hit.transform.tag)
            {
                case "MapFloor":
                    Vector3 cellPosition = hit.point;
                    // Turns the world hit into map-local x/z, so SelectCellByPosition works in map
                    // space.
                    cellPosition.x = cellPosition.x - transform.localPosition.x;
                    cellPosition.z = cellPosition.z - transform.localPosition.z;
                    SelectCellByPosition(cellPosition);
                    break;
                case "MapSpecial":
                    MapSpecialCell baseInfo = hit.transform.parent.gameObject.GetComponent<MapSpecialCell>();
                    var state = baseInfo.GetState();
                    ShowMenu(baseInfo.Data.X, baseInfo.Data.Y,state, baseInfo.Data);
                    break;
                case "MapLine":
                    MapRoutePrefabScript routeInfo = hit.transform.parent.gameObject.GetComponent<MapRoutePrefabScript>();
                    RouteDataBase routeInfoData = routeInfo.Model;
                    // A route opens a menu only when GetRole returns 0. selectLine must be set
                    // first, because ShowMenu(RouteDataBase) reads its position.
                    if (routeInfoData != null && RouteDataBase.GetRole(routeInfoData) == 0)
                    {
                        selectLine = routeInfo;
                        ShowMenu(routeInfoData);
                    }
                    break;
            }
            Debug.LogFormat("Map onClick item tag is:{0}", hit.transform.tag);
        }

        // The second raycast runs whether or not the floor ray hit, and it reuses the ray and
        // overwrites hit.
        if (Physics.Raycast(ray, out hit, 1000, (int)MapEnumManager.UiMask))
        {
            switch (hit.transform.tag)
            {
                case "MapTipsBtn":
                    MapMenuControl.Instance.CloseMenu();
                    UIManager.Instance.CloseAllWindows();
                    UIManager.Instance.ShowWindow(WINDOW_DEF.MapMiracleOccupyCueWindow, hit.transform.parent.GetComponent<MapSpecialCellDisplayDefensePointTag>().GetSid());
                    break;
            }
        }
    }

    /// <summary>
    /// Creates the highlight prefab on first use and parents it to the map without keeping its
    /// world position. Cell (2, 3) is placed at the cell centre, local (12.5, 0, 17.5).
    /// </summary>
    public void ShowClickAction(int x, int y)
    {
        if (cellClickAction == null)
        {

            cellClickAction = ResourceManager.Instance.InstantiateSync<GameObject>("OtherPrefabs/Map/MapCell_ClickAction.prefab").GetComponent<MapCellClickAction>();
            cellClickAction.transform.SetParent(transform, false);
        }
        cellClickAction.transform.localPosition = new Vector3(x * 5 + 2.5f, 0, y * 5 + 2.5f);
        cellClickAction.Play();
    }

    public void CloseClickAction()
    {
        cellClickAction?.Close();
    }

    //地块跟随选择框
    public void SelectCellByPosition(Vector3 clickPs)
    {

        // Cells are 5 units wide, so local x 12.3 falls in cell 2. Indices are clamped to 0..599,
        // so -1 becomes 0 and 3001 (index 600) becomes 599.
        int cellX = Mathf.FloorToInt(clickPs.x / 5f);
        int cellZ = Mathf.FloorToInt(clickPs.z / 5f);

        cellX = cellX >= 600 ? 599 : cellX;
        cellX = cellX < 0 ? 0 : cellX;
        cellZ = cellZ >= 600 ? 599 : cellZ;
        cellZ = cellZ < 0 ? 0 : cellZ;
        MapCellBase cellBase = MapCellManager.Instance.GetCellBaseByPosition(cellX, cellZ);
        // Data cells supply their own grid position, state and data. Other positions open a
        // Normal-state menu for the clamped cell.
        if (cellBase != null && cellBase is MapDataCell cell)
        {
            MapEnumManager.MapCellStateEnum state = cell.GetState();
            bool showMenuResult = ShowMenu(cell.Gp.X, cell.Gp.Y, state, cell.MapData);
            if (showMenuResult)
            {
                // The shared click highlight is shown only when the cell's own click effect
                // reports false.
                bool effectResult = cell.ClickEffect();
                if (!effectResult)
                {
                    ShowClickAction(cellX, cellZ);
                }
            }
        }
        else
        {
            bool showMenuResult = ShowMenu(cellX, cellZ, MapEnumManager.MapCellStateEnum.Normal, null);
            if (showMenuResult)
                ShowClickAction(cellX, cellZ);
        }
    }

    /// <summary>
    /// Returns MapMenuControl's result. When it is accepted and the map is not gliding, the camera
    /// centres on the cell unless the state is the default, LegionNormal or Obstacle.
    /// </summary>
    private bool ShowMenu(int x, int y, MapEnumManager.MapCellStateEnum state, MapDataBase data)
    {
        bool result = MapMenuControl.Instance.ShowMenu(x, y, state, data);
        if (result)
        {
            if (!inertiaing)
            {
                if (state != default(MapEnumManager.MapCellStateEnum) &&
                    state != MapEnumManager.MapCellStateEnum.LegionNormal &&
                    state != MapEnumManager.MapCellStateEnum.Obstacle)
                {

                    float mapX = x;
                    float mapY = y;
                    if (state == MapEnumManager.MapCellStateEnum.SMiracle
                        ||
                        state == MapEnumManager.MapCellStateEnum.Hole
                        )
                    {
                        // SMiracle and Hole targets are moved half a cell on each axis before
                        // centering.
                        mapX += 0.5f;
                        mapY += 0.5f;
                    }
                    MoveCenter(mapX, mapY);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 展示路线菜单
    /// </summary>
    private void ShowMenu(RouteDataBase data)
    {
        // Maps route type and status to a menu state: MARCH routes give the March states, other
        // types give the Route states, GO means forward and Returns means retreat. Any other
        // status returns without showing a menu.
        MapEnumManager.MapCellStateEnum state;
        if (data.RouteType == RouteDataBase.RouteTypeEnum.MARCH)
        {
            if (data.Status == RouteDataBase.StatusEnum.GO)
            {
                state = MapEnumManager.MapCellStateEnum.ForwardMarch;
            }
            else if (data.Status == RouteDataBase.StatusEnum.Returns)
            {
                state = MapEnumManager.MapCellStateEnum.RetreatdMarch;
            }
            else
            {
                return;
            }
        }
        else
        {
            if (data.Status == RouteDataBase.StatusEnum.GO)
            {
                state = MapEnumManager.MapCellStateEnum.ForwardRoute;
            }
            else if (data.Status == RouteDataBase.StatusEnum.Returns)
            {
                state = MapEnumManager.MapCellStateEnum.RetreatdRoute;
            }
            else
            {
                return;
            }
        }
        MapMenuControl.Instance.ShowMenu(data.TargetX, data.TargetY, new Vector2(selectLine.transform.position.x, selectLine.transform.position.z), state, data);
    }

    /// <summary>
    /// 输入要保持位置的世界坐标，保持该位置适合屏幕中心
    /// </summary>
    /// <param name="focus">聚焦位置</param>
    private void KeepTransformCenter(Vector3 focus)
    {
        //世界中心坐标
        Vector3 center = gameCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        //焦点和中心坐标的的偏移
        Vector3 ofss = center - focus;
        //地图移动
        transform.position = new Vector3(transform.position.x + ofss.x, transform.position.y, transform.position.z + ofss.z);
    }

    /// <summary>
    /// 缩放尺寸
    /// </summary>
    private void MoveZoom()
    {
        // Scrolling up lowers the field of view by sizeFactor (zooming in), and the result is
        // clamped to 7.5..15.
        float axis = Input.GetAxis("Mouse ScrollWheel");
        if (axis != 0)
        {
            var size = axis > 0 ? -sizeFactor : sizeFactor;
            mapCamera.fieldOfView = Mathf.Clamp(mapCamera.fieldOfView + size, min_camera_size, max_camera_size);
        }

        // Any touch count other than two clears isZoom. Two touches that are not both moving leave
        // it unchanged.
        if (Input.touchCount == 2)
        {
            var touch1 = Input.GetTouch(0);
            var touch2 = Input.GetTouch(1);
            if (touch1.phase == TouchPhase.Moved && touch2.phase == TouchPhase.Moved)
            {
                isZoom = true;
                var center = (Vector2)uiCamera.ScreenToWorldPoint(new Vector2((touch1.position.x + touch2.position.x) * 0.5f, (touch1.position.y + touch2.position.y) * 0.5f));
                var currentDistance = touch1.position - touch2.position;
                // Finger distance in the previous frame, rebuilt by subtracting each touch's
                // deltaPosition.
                var prevDistance = ((touch1.position - touch1.deltaPosition) - (touch2.position - touch2.deltaPosition));

                // Fingers spreading apart lower the field of view, and pinching them together
                // raises it.
                var size = currentDistance.magnitude > prevDistance.magnitude ? -sizeFactor : sizeFactor;
                mapCamera.fieldOfView = Mathf.Clamp(mapCamera.fieldOfView + size, min_camera_size, max_camera_size);
            }
        }
        else
        {
            isZoom = false;
        }
    }

    /// <summary>
    /// 路线移动时的镜头跟随
    /// </summary>
    private void LineFollow()
    {
        if (selectLine != null)
        {
            // While the route is active, the map recentres on its moving model every frame and the
            // menu panel tracks the model's local x/z.
            if (selectLine.IsActive)
            {
                KeepTransformCenter(selectLine.ModelTr.transform.position);
                MapMenuControl.Instance.UpdateMenuPanelPosition(new Vector2(selectLine.ModelTr.transform.localPosition.x, selectLine.ModelTr.transform.localPosition.z));
            }
            else
            {
                //路线消失
                ClearMaphandle();
            }
        }
    }

    /// <summary>
    /// 移动镜头到目标坐标
    /// </summary>
    private void MoveCenter(float x, float y, Action action = null)
    {
        // Turns grid coordinates into the map offset that centres them: x 20 gives -12.5, while x
        // 0 gives 87.5, which is clamped to 85. The limits match CheckMapPosition, and the result
        // is reached by a 0.5 s tween.
        Vector3 targetPs = new Vector3(-(x - 17.5f) * 5f, 0 , -(y - 17.5f) * 5f);
        if (targetPs.x > 85)
        {
            targetPs.x = 85;
        }
        if (targetPs.x < -2905)
        {
            targetPs.x = -2905;
        }
        if (targetPs.z > 85)
        {
            targetPs.z = 85;
        }
        if (targetPs.z < -2905)
        {
            targetPs.z = -2905;
        }
        transform.DOMove(targetPs, 0.5f);
    }

    /// <summary>
    /// Clamps the map's world x and z to [-2905, 85]. It runs every LateUpdate and after each drag
    /// step, so neither dragging nor gliding can leave this range.
    /// </summary>
    public void CheckMapPosition()
    {
        Vector3 temp = transform.position;
        if (temp.x > 85)
        {
            temp.x = 85;
        }
        if (temp.x < -2905)
        {
            temp.x = -2905;
        }
        if (temp.z > 85)
        {
            temp.z = 85;
        }
        if (temp.z < -2905)
        {
            temp.z = -2905;
        }
        transform.position = temp;
    }

    public void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case "Click_MapBtn":
                ClearMaphandle();
                break;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Drops the command registered in Awake so a destroyed instance no longer receives
        // commands.
        this.UnRegistAllCmd();
    }
}

/*
 * Animates one march on the map: a two-point line from start to end and a marcher frame driven
 * along it by a linear DOTween of currentPosition, which Update copies onto the frame each frame.
 * Assigning Model registers for "ServerTime" commands, works out the endpoints from tile
 * coordinates scaled by 5, places the marcher by remaining time and starts the tween. Each
 * ServerTime tick checks drift against server time and resynchronizes when needed. Once within 0.5
 * units of the end, attack routes report completion and Stop clears the tween, line, state and
 * model.
 */
using UnityEngine;
using DG.Tweening;
using Core;

public class MapRoutePrefabScript : CmdComponent
{

  
#region UI

    [SerializeField]
    private LineRenderer lineRenderer = null;

    [SerializeField]
    private MapMarchFrame modelTr = null;

#endregion


#region field

    /// <summary>
    /// Route data; null means idle, and Run skips all work while it is null.
    /// </summary>
    private MapRouteDataBase model;

    private Vector2 startPoint;

    private Vector2 endPoint;

    /// <summary>
    /// Tweened position on the ground plane, where y maps to world z.
    /// </summary>
    private Vector2 currentPosition;

    /// <summary>
    /// Straight-line route length, set only when the status changes; ReplaceRoute uses it as the
    /// full route length.
    /// </summary>
    private float distance;

    /// <summary>
    /// Expected seconds remaining, reset from GetSurplusTime in UpdateRoute and decremented once
    /// per ServerTime command.
    /// </summary>
    private int counter;

    private bool isActive;

    private DG.Tweening.Tweener twenner;

    private Camera mapCamera;

    /// <summary>
    /// Starts at Over so the first UpdateData with a different status computes the endpoints; Stop
    /// resets it to Over.
    /// </summary>
    private RouteDataBase.StatusEnum currentState = RouteDataBase.StatusEnum.Over;

#endregion


    protected override void Awake()
    {
        base.Awake();

        // Awake expects a scene object named MapCamera carrying a Camera.
        mapCamera = GameObject.Find("MapCamera").GetComponent<Camera>();
    }
    
    void  Start()
    {
      
    }
    #region method

    
    private void Update()
    {
        Run();
    }

    private void Run()
    {
        if (model != null)
        {
            // Scrolls the arrow texture by time and speed, e.g. Speed 0.2 at time 10 gives offset
            // -20; sharedMaterial scrolls every renderer using that material.
            lineRenderer.sharedMaterial.mainTextureOffset = new Vector2(Time.time * -model.Speed * 10, 0);
            float distance = Vector2.Distance(currentPosition, endPoint);
            // The tween ends exactly on endPoint, so this branch is reached when the march
            // arrives.
            if (distance > 0.5f)
            {
               
                modelTr.transform.localPosition = new Vector3(currentPosition.x, 0, currentPosition.y);
            }
            else
            {
                // Must run before Stop, because Stop sets model to null and LineComplete reads it.
                LineComplete();

                Stop();
            }
        }
    }

    /// <summary>
    /// 更新模型角度
    /// </summary>
    void UpdateModelAngle()
    {
        var angle = UtilsApplication.GetPointRangle(startPoint, endPoint)+45;
        // Wraps the 45-degree offset back once, e.g. 330 + 45 = 375 becomes 15.
        angle = angle >= 360 ? (angle - 360) : angle;
        modelTr.UpdateFrame(model, angle);
    }
    /// <summary>
    /// 时间纠正
    /// </summary>
    void TimeCorrect()
    {
        if (!isActive) return;
        counter--;
        // Compares the server's remaining time with the local count, e.g. EndTime 1000, ServerUTC
        // 950 and counter 47 differ by 3, which is over 1.5 and forces a resync.
        if (Mathf.Abs(model.EndTime - ServerDateSync.Instance.ServerUTC - counter) > 1.5f)
        {
            Debug.Log("TimeCorrect is Out---------------------------");
            ReplaceRoute();
            UpdateRoute();
        }
        
    }

    /// <summary>
    /// 线路完成
    /// </summary>
    void LineComplete()
    {
        if (IsAttackLine())
        {
            CMDCenter.DispatchCmd("Map_Line_Complete", model.TargetX ,model.TargetY);
        }
    }
    /// <summary>
    /// 是否是执行路线
    /// </summary>
    /// <returns></returns>
    bool IsAttackLine()
    {
        // Only GO routes aimed at an NPC or a Player count as attacks.
        if (model != null
            && model.Status == RouteDataBase.StatusEnum.GO
            && (model.TargetType == RouteDataBase.TargetTypeEnum.NPC || model.TargetType == RouteDataBase.TargetTypeEnum.Player))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 更新路线移动
    /// </summary>
    void UpdateRoute()
    {
        if (model == null)
        {
            Stop();
        }
        else
        {
            var time = model.GetSurplusTime();
            // counter holds the full remaining time, before the attack reduction below.
            counter = time;

            if (time <= 0)
            {
                Stop();
            }
            else
            {
                //行军是重新行军减少3秒
                if (IsAttackLine())
                {
                    // Attack marches arrive 3 seconds early, e.g. 10 seconds remaining gives a
                    // 7-second tween; 3 or fewer completes at once.
                    time = time - 3;
                    if (time <= 0)
                    {
                        LineComplete();
                        Stop();
                        return;
                    }
                }

                if (twenner != null)
                {
                    // Kills the old tween so two tweens never write currentPosition.
                    twenner.Kill();
                }
                // Starts from the marcher's current x/z so a restart continues without a jump.
                currentPosition = new Vector2(modelTr.transform.localPosition.x, modelTr.transform.localPosition.z); ;

                twenner = DOTween.To(() => { return currentPosition; }, (x) => { currentPosition = x; }, endPoint, time).SetEase(Ease.Linear);
            }

        }
    }
    
    /// <summary>
    /// 替换在线数据
    /// </summary>
    void ReplaceRoute()
    {
        var time = model.GetSurplusTime();

        // Remaining distance at Speed * 5 units per second, 5 being the tile scale.
        var surpul = model.Speed * 5 * time ;

        // Lerp clamps t to 0..1, e.g. distance 50, Speed 1 and 4 seconds give surpul 20 and t 0.6,
        // which places the marcher 60% along the route.
        currentPosition = Vector2.Lerp(startPoint, endPoint, (distance - surpul) / distance);

        modelTr.transform.localPosition = new Vector3(currentPosition.x, 0, currentPosition.y);

        // Restarts the tween from the position just placed.
        UpdateRoute();
    }
    /// <summary>
    /// 行军停止
    /// </summary>
    public void Stop()
    {
        if(twenner!=null)twenner.Kill();

        modelTr.Stop();
        
		lineRenderer.positionCount = 0;

		isActive = false;
        currentState = RouteDataBase.StatusEnum.Over;
        // Stops TimeCorrect from running; with isActive false, UpdateData does nothing until Model
        // is set again.
        this.UnRegistCmd("ServerTime");
        model = null;

	}
    /// <summary>
    /// 命令
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="args"></param>
    public override void HandlerCmd(string cmd, params object[] args)
    {
        switch (cmd)
        {
            case "ServerTime":
                TimeCorrect();
                break;
        }
    }
    /// <summary>
    /// 设置线条
    /// </summary>
    void SetLineDraw()
    {
        if (model == null)
        {
            Stop();
            return;
        }
        lineRenderer.positionCount = 2;
        lineRenderer.SetPosition(0, new Vector3(startPoint.x, 0, startPoint.y));
        lineRenderer.SetPosition(1,new Vector3(endPoint.x, 0, endPoint.y));

        // Maps the role to an arrow material; roles outside 0 to 3 share role 1's material.
        switch (RouteDataBase.GetRole(model))
        {
            case 0:
                lineRenderer.sharedMaterial = ResourceManager.Instance.GetAsset<Material>("PathArrow_01");
                break;
            case 1:
                lineRenderer.sharedMaterial = ResourceManager.Instance.GetAsset<Material>("PathArrow_02");
                break;
            case 2:
                lineRenderer.sharedMaterial = ResourceManager.Instance.GetAsset<Material>("PathArrow_04");
                break;
            case 3:
                lineRenderer.sharedMaterial = ResourceManager.Instance.GetAsset<Material>("PathArrow_03");
                break;
            default:
                lineRenderer.sharedMaterial = ResourceManager.Instance.GetAsset<Material>("PathArrow_02");
                break;
        }
        
    }

    #endregion

    #region 参数

    public MapRouteDataBase Model
    {
        get
        {
            return model;
        }

        set
        {
            model = value;
            if (model == null)
            {
                Stop();
                return;
            }
            // Any non-null value, even the same object, rebuilds the route.
            ReplaceData();

        }
    }
    /// <summary>
    /// 更新数据
    /// </summary>
    void ReplaceData()
    {
        // Order matters: isActive must be set before UpdateData. UpdateData(false) sets the
        // endpoints and distance without starting a tween, and ReplaceRoute needs those values.
        this.RegistCmd("ServerTime");
        isActive = true;
        UpdateData(false);
        ReplaceRoute();
    }
    /// <summary>
    /// 更新数据
    /// </summary>
    public void UpdateData(bool isUpdate = true)
    {
        if (!isActive) return;
        if (model == null)
        {
            Stop();
            return;
        }

        Debug.LogFormat("x{0},y{1},z{2}", ModelTr.transform.localEulerAngles.x, ModelTr.transform.localEulerAngles.y, ModelTr.transform.localEulerAngles.z);
        // Endpoints, angle, line and distance are recomputed only when the status changes.
        if (model.Status != currentState)
        {
            // A returning march runs in reverse, from the target back to home.
            if (model.Status == RouteDataBase.StatusEnum.Returns)
            {
                // The target point sits 2.5 units into its tile, or 5 for SmallMiracle and Hole
                // specials, e.g. TargetX 10 gives 52.5 or 55. The home point is offset by 2.
                float x1 = 2.5f;
                float z1 = 2.5f;
                if (model.TargetType == RouteDataBase.TargetTypeEnum.Special)
                {
                    var type = MapSpecialManager.Instance.GetTypeByPosition(model.TargetX, model.TargetY);
                    if (type == MapEnumManager.MapSpecialType.SmallMiracle || type == MapEnumManager.MapSpecialType.Hole)
                    {
                        x1 = 5f;
                        z1 = 5f;
                    }
                }
                startPoint = new Vector2(model.TargetX * 5 + x1, model.TargetY * 5 + z1);
                endPoint = new Vector2(model.X * 5 + 2, model.Y *5+ 2);
            }
            else
            {
                float x1 = 2.5f;
                float z1 = 2.5f;
                if (model.TargetType == RouteDataBase.TargetTypeEnum.Special)
                {
                    var type = MapSpecialManager.Instance.GetTypeByPosition(model.TargetX, model.TargetY);
                    if (type == MapEnumManager.MapSpecialType.SmallMiracle || type == MapEnumManager.MapSpecialType.Hole)
                    {
                        x1 = 5f;
                        z1 = 5f;
                    }
                }
                startPoint = new Vector2(model.X * 5 + 2, model.Y * 5 + 2);
                endPoint = new Vector2(model.TargetX * 5 + x1, model.TargetY * 5 + z1);
            }
            UpdateModelAngle();
            SetLineDraw();
            distance = Vector2.Distance(startPoint, endPoint);
        }
        

        currentState = model.Status;
        if (isUpdate) {
            // By default the tween is restarted with the new remaining time.
            UpdateRoute();
        }     
    }

    #endregion

    #region 创建

    public static MapRoutePrefabScript Create()
    {
        // Loads the prefab synchronously; the result is null if the prefab lacks this component.
        var obj = ResourceManager.Instance.InstantiateSync<GameObject>("OtherPrefabs/Map/MarchTroopObject.prefab", null, false);
        var script = obj.GetComponent<MapRoutePrefabScript>();
        return script;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (twenner != null)
        {
            // Clears the field when the tween is later killed.
            twenner.onKill = () =>
            {
                twenner = null;
            };
        }
    }

    /// <summary>
    /// True from ReplaceData until Stop.
    /// </summary>
    public bool IsActive
    {
        get
        {
            return isActive;
        }
    }

    #endregion

    public MapMarchFrame ModelTr
    {
        get
        {
            return modelTr;
        }
    }
}

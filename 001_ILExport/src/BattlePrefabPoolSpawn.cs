using UnityEngine;

/// <summary>
/// 生成器.
/// </summary>
public class BattlePrefabPoolSpawn : MonoBehaviour, IBattlePrefabPool {

    /// <summary>
    /// 存活时间.
    /// </summary>
    int life_Time = 0;

    /// <summary>
    /// 运行时间.
    /// </summary>
    int run_Time = 0;

    /// <summary>
    /// 是否要延时的销毁.
    /// </summary>
    bool isDeilyRemove = false;

    /// <summary>
    /// 临时的设置.
    /// </summary>
    bool tempIsDestroy = false;

    /// <summary>
    /// 缓存处理器.
    /// </summary>
    DelegateHandler handler;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake() {
        handler = new DelegateHandler();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start() {

    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update() {

        if (isDeilyRemove) {

            // run_Time is compared before it is incremented, so removal happens on the Update
            // where it equals life_Time. A time of 0 removes on the next Update.
            if (run_Time == life_Time) {
                isDeilyRemove = false;
                run_Time = 0;
                life_Time = 0;

                bool destroy = tempIsDestroy;
                tempIsDestroy = false;
                RemoveObject(destroy);
            }

            run_Time++;

        }
    }

    /// <summary>
    /// 注册监听.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="handler">Handler.</param>
    public void AddEventListener(string eventName, DelegateHandler.EventFunction handler) {
        this.handler.AddEventListener(eventName, handler);
    }

    /// <summary>
    /// Raises the event.
    /// </summary>
    public void EventDispatch(string eventName, object value) {
        handler.EventDispatch(eventName, value);
    }

    /// <summary>
    /// Removes the object.
    /// </summary>
    public void RemoveObject(bool isDestroy = false) {
        if (isDestroy) {
            // The event is dispatched before Destroy so the pool drops this instance while it is
            // still valid.
            EventDispatch(BattlePrefabPool.PREFAB_DESTROY_EVENT, this);
            UnityEngine.Object.Destroy(gameObject);
        }
        else {
            EventDispatch(BattlePrefabPool.PREFAB_REMOVE_EVENT, this);
            IsEnable = false;
        }
    }

    /// <summary>
    /// Removes the object.
    /// </summary>
    /// <param name="time">Time.</param>
    /// <param name="isDestroy">If set to <c>true</c> is destroy.</param>
    public void RemoveObject(int time, bool isDestroy = false) {
        // Calling this again while a removal is pending restarts the countdown with the new time
        // and destroy flag.
        isDeilyRemove = true;
        run_Time = 0;
        // Converts seconds to frames, using 60 when no target frame rate is set. For example, 4
        // seconds becomes 240 frames.
        life_Time = time * (Application.targetFrameRate == -1 ? 60 : Application.targetFrameRate);
        tempIsDestroy = isDestroy;
    }

    /// <summary>
    /// The isenable.
    /// </summary>
    bool isEnable = true;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is enable.
    /// </summary>
    /// <value><c>true</c> if this instance is enable; otherwise, <c>false</c>.</value>
    public bool IsEnable {
        get {
            return isEnable;
        }
        set {
            isEnable = value;
            gameObject.SetActive(value);

            if (!value) {
                // Disabled instances are detached from their parent, so pooled objects no longer
                // follow the formation that used them.
                transform.parent = null;
            }
        }
    }
}

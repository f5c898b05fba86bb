using System.Collections.Generic;

/// <summary>
/// Battle prefab pool.
/// </summary>
public class BattlePrefabPool {

    public const string PREFAB_REMOVE_EVENT = "PREFAB_REMOVE_EVENT";

    /// <summary>
    /// The prefab destroy event.
    /// </summary>
    public const string PREFAB_DESTROY_EVENT = "PREFAB_DESTROY_EVENT";

    /// <summary>
    /// The spawned.
    /// </summary>
    List<IBattlePrefabPool> spawned;

    /// <summary>
    /// The despawned.
    /// </summary>
    List<IBattlePrefabPool> despawned;

    /// <summary>
    /// The prefab count.
    /// </summary>
    int prefabCount;

    /// <summary>
    /// 自动销毁.
    /// </summary>
    bool isAutoDestroy;

    /// <summary>
    /// Initializes a new instance of the <see cref="BattlePrefabPool"/> class.
    /// </summary>
    /// <param name="count"></param>
    public BattlePrefabPool(int count = 0) {
        spawned = new List<IBattlePrefabPool>();
        despawned = new List<IBattlePrefabPool>();
        prefabCount = count;
    }

    /// <summary>
    /// The max count.
    /// </summary>
    int maxCount;

    /// <summary>
    /// Adds the count.
    /// </summary>
    /// <param name="count">Count.</param>
    public void AddPrefabCount(int count) {
        prefabCount += count;
    }

    /// <summary>
    /// Gets the total count.
    /// </summary>
    /// <value>The total count.</value>
    public int TotalCount {
        // Counts both in-use and recycled instances. The manager compares this with PrefabCount
        // when preloading and with MaxCount when trimming.
        get {
            int count = 0;
            count += spawned.Count;
            count += despawned.Count;
            return count;
        }
    }

    /// <summary>
    /// Gets the prefab count.
    /// </summary>
    /// <value>The prefab count.</value>
    public int PrefabCount {
        get {
            return prefabCount;
        }
    }

    /// <summary>
    /// Gets or sets the max count.
    /// </summary>
    /// <value>The max count.</value>
    public int MaxCount {
        get {
            return maxCount;
        }
        set {
            maxCount = value;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="BattlePrefabPool"/> is auto destroy.
    /// </summary>
    /// <value><c>true</c> if is auto destroy; otherwise, <c>false</c>.</value>
    public bool IsAutoDestroy {
        get {
            return isAutoDestroy;
        }
        set {
            isAutoDestroy = value;
        }
    }

    /// <summary>
    /// 获取一个将要销毁的对象.
    /// </summary>
    /// <returns>The instance.</returns>
    public IBattlePrefabPool DeleteInstance() {
        // Takes the oldest recycled instance out of the pool entirely and does not put it in the
        // spawned list. The caller must destroy it. Returns null when nothing is recycled.
        if (despawned.Count > 0) {
            IBattlePrefabPool info = despawned[0];
            despawned.RemoveAt(0);
            return info;
        }
        else {
            return null;
        }
    }

    /// <summary>
    /// Gets the instance info.
    /// </summary>
    /// <returns>The instance info.</returns>
    public IBattlePrefabPool GetInstanceInfo() {
        // Reuses recycled instances in first-in, first-out order and marks the one returned as in
        // use. Returns null when nothing is recycled, so the caller has to create a new one.
        if (despawned.Count > 0) {
            IBattlePrefabPool info = despawned[0];
            despawned.RemoveAt(0);
            spawned.Add(info);
            return info;
        }
        else {
            return null;
        }
    }

    /// <summary>
    /// Adds the instance.
    /// </summary>
    /// <param name="t">Instance.</param>
    /// <param name="isbefore">是否在回收区操作.</param>
    public void AddInstance(IBattlePrefabPool t, bool isbefore = true) {
        // True means the instance goes into the recycled list, as preloaded objects do. False
        // means it is already handed out.
        if (isbefore) {
            despawned.Add(t);
        }
        else {
            spawned.Add(t);
        }

        // The pool subscribes to the instance's own events. This is how returning or destroying an
        // instance moves it between the lists.
        t.AddEventListener(PREFAB_REMOVE_EVENT, DelegateEventFunction);
        t.AddEventListener(PREFAB_DESTROY_EVENT, DelegateEventFunction);
    }

    /// <summary>
    /// Delegates the event function.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="obj">Object.</param>
    private void DelegateEventFunction(string eventName, object obj) {
        IBattlePrefabPool monoEffect = obj as IBattlePrefabPool;

        switch (eventName) {
            case PREFAB_REMOVE_EVENT:
                RemoveInstance(monoEffect);
                break;
            case PREFAB_DESTROY_EVENT:
                RemoveInstance(monoEffect, true);
                break;
        }
    }

    /// <summary>
    /// Removes the instance.
    /// </summary>
    /// <param name="t">T.</param>
    private void RemoveInstance(IBattlePrefabPool t, bool isDestroy = false) {
        // Only in-use instances are searched. A second remove for an object that was already
        // returned does nothing, so it is never added to the recycled list twice. A destroyed
        // instance is dropped from both lists.
        for (int i = 0, max = spawned.Count; i < max; i++) {
            if (spawned[i] == t) {
                spawned.RemoveAt(i);
                if (!isDestroy) {
                    despawned.Add(t);
                }
                return;
            }
        }
    }
}

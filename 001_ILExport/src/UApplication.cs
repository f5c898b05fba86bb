using UnityEngine;

/// <summary>
/// Root of the running application: the one object that lives across scenes. Managers that share
/// its lifetime are made children of it (Instance.transform).
/// </summary>
public class UApplication : MonoBehaviour
{
    public static UApplication Instance { get; private set; }

    protected virtual void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        // Calls queued from other threads run here, on the main thread, once per frame.
        gameObject.AddComponent<UICall>();
    }
}

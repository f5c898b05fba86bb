/*
 * Hides the object by moving it far away instead of deactivating it, and restores its saved local
 * position when enabled again; subclasses respond in UpdateEnable at Start and after each change.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 控制游戏物体启用
/// </summary>
public class ControlEnable : MonoBehaviour
{
    Vector3 initPosition;

    void Awake()
    {
        initPosition = transform.localPosition;
    }

    void Start()
    {
        UpdateEnable();
    }

    void UpdateControl()
    {
        if (enable) {
            transform.localPosition = initPosition;
        }
        else{
            // Saves the latest position so that re-enabling returns the object to where it was
            // when hidden.
            initPosition = transform.localPosition;
            transform.localPosition = new Vector3(-10000f, -10000f, -10000f);
        }
        UpdateEnable();
    }

    /// <summary>
    /// 子类重写
    /// </summary>
    protected virtual void UpdateEnable()
    {
    }

    bool enable = true;
    public bool Enable
    {
        get => enable;
        set 
        {
            // Skipping unchanged values keeps a repeated false from saving the off-screen position
            // as initPosition.
            if (enable != value)
            {
                enable = value;
                UpdateControl();
            }
        }
    }
}

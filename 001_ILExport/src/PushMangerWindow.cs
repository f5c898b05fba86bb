/*
 * Fills the scroll view with one PushItem per PushInfo config entry when the window starts; back
 * closes the window.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class PushMangerWindow : UIWindow
{
    [SerializeField] ScrollRect scrollView = null;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }
    protected override void Start()
    {
        Init();
    }
    void Init()
    {
        var item = BaseConfig<PushInfo, PushInfoFactory>.CreateEntities();
        foreach (var set in item)
        {
            // Items are parented to the scroll content in the order the dictionary enumerates
            // them.
            PushItem.Create(scrollView.content.transform, set.Value);
        }
    }
}

/*
 * Lists the player's platform bindings when the window starts. It creates one
 * BindSwitchPlatFormItem for each IDBinding and places it under platFormPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BindSwitchLoginWindow : UIWindow
{
    [SerializeField]
    private RectTransform platFormPanel = null;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        base.Start();
        Init();
    }

    private void Init()
    {
        List<IDBinding> bindingInfoList = Player.Instance.IdBindingManager.ToList();
        for (int i = 0; i < bindingInfoList.Count; i++)
        {
            BindSwitchPlatFormItem platFormItem = BindSwitchPlatFormItem.Create();
            platFormItem.IDBinding = bindingInfoList[i];
            // Passing false keeps the prefab's local layout values rather than its world position.
            platFormItem.transform.SetParent(platFormPanel, false);
        }
    }
}

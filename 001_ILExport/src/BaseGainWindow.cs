/*
 * Lists every base buff, personal buff and buff shell as rows under one container, and lets one
 * shell at a time expand a panel of its props directly beneath it. Rows are built once in Start.
 * Each shell row calls ShellCallBack when clicked, which tracks the expanded shell in
 * LastShellItem and its panel in shellPropItems. A click landing on the window's own background
 * object closes the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Core;

public class BaseGainWindow : UIWindow, IPointerClickHandler
{
    [SerializeField]
    private Transform itemTf = null;
    [SerializeField]
    private ContentSizeFitter fitter = null;
    [SerializeField]
    private VerticalLayoutGroup vGroup = null;
    /// <summary>
    /// The shell whose prop panel is open, or null when none is; shellPropItems is only meaningful
    /// while this is set.
    /// </summary>
    private BaseGainShellItem LastShellItem = null;
    private ShellPropItems shellPropItems = null;

    protected override void Awake()
    {
        base.Awake();
        backButton.onClick.AddListener(Close);
    }

    protected override void Start()
    {
        UpdateItem();
    }

    void UpdateItem()
    {
        List<BaseGain> list = Player.Instance.BaseGainMgr.GetBaseDatas();
        foreach (BaseGain item in list)
        {
            BaseGainItem.CreateBuff(itemTf, item);
        }
        List<BaseGain> buffList = Player.Instance.BaseGainMgr.GetPersonBuffDatas();
        foreach (BaseGain item in buffList)
        {
            BaseGainItem.CreateBuff(itemTf, item);
        }
        List<PropBuffType> shellBuffList = Player.Instance.BaseGainMgr.GetBaseBuffShellDatas();
        foreach (PropBuffType item in shellBuffList)
        {
            BaseGainShellItem.CreateBuffShell(itemTf, ShellCallBack, item);
        }
    }

    void ShellCallBack(BaseGainShellItem shellItem)
    {
        if (LastShellItem == null)
        {
            shellPropItems = ShellPropItems.Create(itemTf);
            LastShellItem = shellItem;
        }
        else
        {
            // The old panel is destroyed first. Clicking a different shell recreates the panel
            // beneath the new shell, while clicking the same shell leaves it closed.
            Destroy(shellPropItems.gameObject);
            if (LastShellItem == null || shellItem.Id != LastShellItem.Id)
            {
                if (LastShellItem != null)
                {
                    LastShellItem.IsUp = false;
                }
                shellPropItems = ShellPropItems.Create(itemTf);
                LastShellItem = shellItem;
            }
            else
            {//点击了一样的商品
                LastShellItem.IsUp = false;
                LastShellItem = null;
            }
        }
        if (LastShellItem != null)
        {
            LastShellItem.IsUp = true;
            // The panel goes right after the clicked row; if that shell is at sibling index 3, the
            // panel is placed at index 4.
            int index = shellItem.gameObject.transform.GetSiblingIndex() + 1;
            shellPropItems.ChangeInfo(itemTf, index, shellItem.BuffShell);
        }
        // Forces an immediate relayout so the container resizes for the added or removed panel.
        fitter.SetLayoutVertical();
        vGroup.SetLayoutVertical();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.pointerEnter == gameObject)
        {
            this.Close();
        }
    }
}

/*
 * Quick menu entry that shows the Overview view, and does nothing when there is no Overview
 * instance.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 总览界面快捷菜单
/// </summary>
public class OverviewHint : BaseMenu
{
    public override void ChooseMenu(int page, params object[] args)
    {
        Overview.Instance?.ShowView();
    }
}

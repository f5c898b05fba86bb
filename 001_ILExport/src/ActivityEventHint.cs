/*
 * Quick menu entry that opens window 310 when chosen, ignoring the page and extra arguments.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 活动大厅快捷菜单
/// </summary>
public class ActivityEventHint : BaseMenu
{
    public override void ChooseMenu(int page, params object[] args)
    {
        UIManager.Instance.ShowWindow((WINDOW_DEF)310);
    }
}

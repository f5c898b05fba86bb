/*
 * Quick menu entry that opens window 314 when chosen, ignoring the page and extra arguments.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 活跃福利快捷菜单
/// </summary>
public class ActiveWelfareHint : BaseMenu
{
    public override void ChooseMenu(int page, params object[] args)
    {
        UIManager.Instance.ShowWindow((WINDOW_DEF)314);
    }
}

/*
 * Abstract page: PageGroupPanel calls Init after creating it, Show on display.
 */
using UnityEngine;


public abstract class PagePanel : CmdComponent
{
    /// <summary>
    /// 窗体初始化方法
    /// </summary>
    public abstract void Init();

    public abstract void Show();
}

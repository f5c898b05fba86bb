using Random = UnityEngine.Random;
using UnityEngine;

public class BagMenu : BaseMenu
{
    /// <summary>
    /// 点击菜单选项 以功能区分在不同的子类里面实现具体的功能
    /// </summary>
    /// <param name="page">弹出界面</param>
    /// <param name="args">参数</param>
    public override void ChooseMenu(int page,params object[] args) 
    {
        UIManager.Instance.ShowWindow(WINDOW_DEF.MarketWindow, 1, page);
    }
}

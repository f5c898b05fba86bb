/*
 * Drives the guide hint on the market building. Completing the hint opens the market window at the
 * page index carried in the hint arguments. Without a page index, the hint closes itself three
 * seconds later.
 */
using Core;
using UnityEngine;

[RequireComponent(typeof(MarketBuildingLocation))]
public class MarketBuildingHint : BuildingLocationHint
{
    protected int pageIndex;

    /// <summary>
    /// 处理引导
    /// </summary>
    protected override void HandleHint(HintConfig config, params object[] args)
    {
        _isHinting = true;
        CMDCenter.DispatchCmd(CMDDef.Hint_Show, transform, _offset, _size);
        Hint();
        // args[1] is the page; fewer than two arguments give -1, meaning no window on completion.
        pageIndex = args.Length > 1 ? (int) args[1] : -1;
    }

    /// <summary>
    /// 处理 点击完成引用
    /// </summary>
    protected override void HandleHintComplete()
    {
        base.HandleHintComplete();
        if (pageIndex != -1)
        {
            // The stored page is passed through, so the guide lands on a specific market page.
            GetComponent<MarketBuildingLocation>().OpenMarketWindow(pageIndex);
            CloseHint();
        }
        else
        {
            DelayTime(3, (f) => { CloseHint(); }, true); //重复点击则不断重新计时3秒
        }
    }
}

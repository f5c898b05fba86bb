/*
 * Drives the guide hint on the gambling building. Completing the hint opens the building's window
 * when the hint carried a page index. Otherwise the hint closes itself three seconds later.
 */
using Core;
using UnityEngine;

[RequireComponent(typeof(GamblingBuildingLocation))]
public class GamblingBuildingHint : BuildingLocationHint
{
    protected int pageIndex;

    /// <summary>
    /// 处理引导
    /// </summary>
    protected override void HandleHint(HintConfig config, params object[] args)
    {
        _isHinting = true;
        CMDCenter.DispatchCmd(CMDDef.Hint_Show, transform,_offset, _size);
        Hint();
        // The page is taken from args[1]; with fewer than two arguments it is -1, which
        // HandleHintComplete reads as "just close".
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
            GetComponent<GamblingBuildingLocation>().OpenWindow();
            CloseHint();
        }
        else
        {
            DelayTime(3, (f) => { CloseHint(); }, true);  //重复点击则不断重新计时3秒
        }
    }
}

/*
 * Highlights the artillery battalion and, once the hint finishes, may open its window on a
 * requested page. HandleHint stores that page in pageIndex, which HandleHintComplete reads later.
 */
using Core;
using UnityEngine;
/// <summary>
/// 炮兵营-提示。
/// </summary>
[RequireComponent(typeof(ArtilleryBattalionBuildingLocation))]
public class ArtilleryBattalionBuildingHint : BuildingLocationHint
{
    /// <summary>
    /// -1 means no page jump.
    /// </summary>
    protected int pageIndex;

    /// <param name="config">提示配置</param>
    /// <param name="args">args[1]：目标页签；args[2]：是否快速提示（无动画）</param>
    protected override void HandleHint(HintConfig config, params object[] args)
    {
        //目标页签
        pageIndex = args.Length > 1 ? (int)args[1] : -1;
        //是否快速提示（无动画）
        bool fast = args.Length > 2 ? (bool)args[2] : false;
        //确定建造状态，如当前未建造则不指示目标页签。
        Building building = Player.Instance.City.GetFuncBuilding(config.Sid);
        // A building present at level 0 clears the page; a null building keeps it.
        if (building != null && building.Level < 1)
        {
            pageIndex = -1;
        }

        _isHinting = true;
        CMDCenter.DispatchCmd(CMDDef.Hint_Show, transform, _offset, _size);
        if (fast)
        {
            FastHint();
        }
        else
        {
            Hint();
        }
    }

    protected override void HandleHintComplete()
    {
        base.HandleHintComplete();
        RecruitInfo info = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(BuildingType.PaoBingYing);
        // Jumps to the page only while recruitment is absent or unfinished; otherwise the hint
        // closes through a delayed callback of 3f.
        if (pageIndex != -1 && (info == null || !info.ISComplete()))
        {
            GetComponent<ArtilleryBattalionBuildingLocation>().OpenWindow((ArtilleryBattalionWindow.PageIndex)pageIndex);
            CloseHint();
        }
        else
        {
            DelayTime(3f, f =>
            {
                CloseHint();
            }, true);
        }

    }
}

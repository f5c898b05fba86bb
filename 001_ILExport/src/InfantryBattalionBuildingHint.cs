/*
 * Hint for the infantry battalion building. It shows the hint highlight and, when the hint
 * finishes, may open the battalion window on a requested page. args[1] gives the page, or -1 when
 * none is passed. args[2] chooses the fast hint path.
 */
using Core;
using UnityEngine;
using Debug = UnityEngine.Debug;
[RequireComponent(typeof(InfantryBattalionBuildingLocation))]
public class InfantryBattalionBuildingHint : BuildingLocationHint
{
    protected int pageIndex;
    protected override void HandleHint(HintConfig config, params object[] args)
    {
        pageIndex = args.Length > 1 ? (int)args[1] : -1;
        var noNeedHint = args.Length > 2 ? (bool)args[2] : false;
        var building = Player.Instance.City.GetFuncBuilding(config.Sid);
        //这是为了避免建造未完成就打开窗口显示头盔
        if (building != null && building.Level < 1) { pageIndex = -1; }

        _isHinting = true;
        CMDCenter.DispatchCmd("Hint_Show", transform, _offset, _size);
        if (noNeedHint)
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
        var info = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(BuildingType.BuBingYing);
        // The window opens only for a valid page, and only when there is no recruitment or it is
        // unfinished. Otherwise the hint closes through DelayTime(3f).
        if (pageIndex != -1 && (info == null || !info.ISComplete()))
        {
            GetComponent<InfantryBattalionBuildingLocation>().OpenWindow
                                                ((InfantryBattalionWindow.PageIndex)pageIndex);
            CloseHint();
        }
        else
        {
            DelayTime(3f, (f) =>
             {
                 CloseHint();
             });
        }
    }
}

/*
 * Points the player at the cavalry battalion and, when the hint finishes, either opens its window
 * on a requested page or closes the hint after a delay. HandleHint stores the page that
 * HandleHintComplete reads.
 */
using UnityEngine;
using Core;

[RequireComponent(typeof(CavalryBattalionBuildingLocation))]
public class CavalryBattalionBuildingHint : BuildingLocationHint
{
    protected int pageIndex;
    protected override void HandleHint(HintConfig config, params object[] args)
    {
        // If args[1] is present it must be a boxed int, with -1 meaning no page. An unbuilt
        // building, level below 1, forces -1.
        pageIndex = args.Length > 1 ? (int)args[1] : -1;
        var isFast = args.Length > 2 ? (bool)args[2] : false;

        var building = Player.Instance.City.GetFuncBuilding(config.Sid);
        if (building != null && building.Level < 1)
        {
            pageIndex = -1;
        }

        _isHinting = true;
        CMDCenter.DispatchCmd(CMDDef.Hint_Show, this.transform, _offset, _size);
        if (isFast)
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
        var recruitInfo = Player.Instance.BattalionMgr.RecruitMgr.GetRecruitInfo(BuildingType.QiBingYing);
        // A finished QiBingYing recruitment also takes the delayed-close path. The window opens
        // only when no recruit record exists or the recruitment is still running.
        if (pageIndex != -1 && (recruitInfo == null || !recruitInfo.ISComplete()))
        {
            GetComponent<CavalryBattalionBuildingLocation>().OpenWindow((CavalryBattalionWindow.PageIndex)pageIndex);
            CloseHint();
        }
        else
        {
            DelayTime(3f, (f) =>
            {
                CloseHint();
            }, true);
        }
    }
}

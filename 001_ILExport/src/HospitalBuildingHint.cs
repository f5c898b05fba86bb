/*
 * Points the player at the hospital and, when the hint finishes, either opens the hospital window
 * on a requested page or closes the hint after a delay. HandleHint stores the page that
 * HandleHintComplete later reads.
 */
using UnityEngine;
using Core;

[RequireComponent(typeof(HospitalBuildingLocation))]
public class HospitalBuildingHint : BuildingLocationHint
{
    protected int pageIndex;
    protected override void HandleHint(HintConfig config, params object[] args)
    {
        // When args[1] is present it must be a boxed int, and -1 means no page. A level below 1
        // resets it to -1 below, so an unbuilt hospital never opens a window.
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
        if (pageIndex != -1)
        {
            GetComponent<HospitalBuildingLocation>().OpenWindow((HospitalWindow.PageIndex)pageIndex);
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

/*
 * Hint for the tower building: it shows the hint area and runs the fast or animated building hint.
 * When that flow completes, it opens the tower window at the requested page and closes the hint,
 * or, with no page, closes the hint after DelayTime(3, …).
 */
using UnityEngine;
using Core;

[RequireComponent(typeof(TowerBuildingLocation))]
public class TowerBuildingHint : BuildingLocationHint
{
    protected int pageIndex;

    protected override void HandleHint(HintConfig config, params object[] args)
    {
        pageIndex = (args.Length > 1) ? (int)args[1] : BuildingLocationHint.DefaultPage;
        bool noAnimation = (args.Length > 2) ? (bool)args[2] : false;

        Building building = Player.Instance.City.GetFuncBuilding(config.Sid);
        // For a building below level 1, a tip is shown and the page becomes DefaultPage, so no
        // window opens when the hint completes.
        if (building != null && building.Level < 1)
        {
			TipsCoontrol.Show (Language.Trans ("##8721", building.Name), ColorCC.YELLOW);
            pageIndex = BuildingLocationHint.DefaultPage;
        }

		_isHinting = true;
        CMDCenter.DispatchCmd("Hint_Show", transform, _offset, _size);
        if (noAnimation)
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
        if (pageIndex != DefaultPage)
        {
            GetComponent<TowerBuildingLocation>().OpenWindow((TowerWindow.PageIndex)pageIndex);
            CloseHint();
        }
        else
        {
            DelayTime(3,f =>
            {
                CloseHint();
            }, true);
        }
    }
}

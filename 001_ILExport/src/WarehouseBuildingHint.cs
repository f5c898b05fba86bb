/*
 * Guide hint on the warehouse. It highlights the building, then on completion opens the warehouse
 * window at the page from args[1], or closes the highlight after a delay when no page applies.
 */
using UnityEngine;
using Core;
[RequireComponent(typeof(WarehouseBuildingLocation))]
public class WarehouseBuildingHint : BuildingLocationHint
{
    protected int pageIndex = 0;
    protected override void HandleHint(HintConfig config, params object[] args)
    {
        pageIndex = args.Length > 1 ? (int)args[1] : -1;
        // When present, args[2] picks FastHint over the normal Hint.
        var CanOpenWindow = args.Length > 2 ? (bool)args[2] : false;

        var infos = Player.Instance.City;
        var building = infos.GetFuncBuilding(((Sample)config).Sid);
        // A building below level 1 forces -1, so no window opens and the hint just closes after
        // the delay.
        if (building != null && building.Level < 1)
        {
            pageIndex = -1;
        }
        _isHinting = true;

        CMDCenter.DispatchCmd("Hint_Show", this.transform, _offset, _size);
        if (CanOpenWindow)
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
            GetComponent<WarehouseBuildingLocation>().OpenWindow((WarehouseWindow.PageIndex)pageIndex);
            CloseHint();
        }
        else
        {
            DelayTime(3, (f) => { CloseHint(); }, true);
        }
    }
}

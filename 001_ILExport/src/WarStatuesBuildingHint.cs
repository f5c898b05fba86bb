/*
 * Guide hint on the war statues building. It highlights the building; when the hint finishes it
 * opens the building's window if a page was passed, or closes the highlight after a delay.
 */
using Core;
using UnityEngine;

[RequireComponent(typeof(WarStatuesBuildingLocation))]
public class WarStatuesBuildingHint : BuildingLocationHint
{
    protected int pageIndex = 0;
    protected override void HandleHint(HintConfig config, params object[] args)
    {
        _isHinting = true;
        CMDCenter.DispatchCmd("Hint_Show", this.transform, _offset, _size);
        Hint();
        // Only whether args[1] is present matters; its value is used for nothing beyond the -1
        // test.
        pageIndex = args.Length > 1 ? (int)args[1] : -1;
    }
    protected override void HandleHintComplete()
    {
        base.HandleHintComplete();
        if (pageIndex != -1)
        {
            GetComponent<WarStatuesBuildingLocation>().OpenWindow();
            CloseHint();
        }
        else
        {
            DelayTime(3, (f) => { CloseHint(); }, true);
        }
    }
}

/*
 * Hint for a source building slot: it acts only when args[1] equals this slot's LocNumber. It
 * shows the hint area, opens the source window at the requested page immediately, then runs the
 * fast or animated building hint.
 */
using UnityEngine;
using Core;
using UnityEngine.UI;

[RequireComponent(typeof(SourceBuildingLocation))]
public class SourceBuildingLocationHint : BuildingLocationHint
{
    protected int pageIndex;

    protected override void HandleHint(HintConfig config, params object[] args)
    {
        // args[1] must be a boxed byte; a boxed int would fail to unbox here.
        byte locIndex = (byte)args[1];
        if (GetComponent<SourceBuildingLocation>().LocNumber == locIndex)
        {
            pageIndex = (args.Length > 2) ? (int)args[2] : BuildingLocationHint.DefaultPage;
            bool noAnimation = (args.Length > 3) ? (bool)args[3] : false;

			_isHinting = true;
            CMDCenter.DispatchCmd("Hint_Show", transform, _offset, _size);
            GetComponent<SourceBuildingLocation>().OpenWindow((SourceBuildingWindow.PageIndex)pageIndex);
            if (noAnimation)
            {
                FastHint();
            }
            else
            {
                Hint();
            }
        }
    }
}

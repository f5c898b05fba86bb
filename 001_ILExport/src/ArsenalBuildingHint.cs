/*
 * Guides the player to the arsenal building and, when the hint finishes, opens the arsenal window
 * on a page taken from the hint arguments or from a technology's tree position. HandleHint stores
 * the page and technology in fields that HandleHintComplete reads later, so HandleHint must run
 * first.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// 兵营提示
/// </summary>
[RequireComponent(typeof(UpgradableFunctionBuildingLocation))]
public class ArsenalBuildingHint : BuildingLocationHint {
    protected int pageIndex;
    protected Technology technology;

    protected override void HandleHint(HintConfig config, params object[] args) {
        // Arguments by position are args[1] for the page index, args[2] for the technology and
        // args[3] for the fast flag. A missing argument falls back to -1, null or false.
        pageIndex = args.Length > 1 ? (int)args[1] : -1;
        technology = args.Length > 2 ? args[2] as Technology : null;
        bool fast = args.Length > 3 ? (bool)args[3] : false;

        Building building = Player.Instance.City.GetFuncBuilding(config.Sid);
        // A building below level 1 gets no page, so completion falls through to the timed close
        // instead of opening the window.
        if (building != null && building.Level < 1) {
            pageIndex = -1;
        }

        _isHinting = true;
        CMDCenter.DispatchCmd("Hint_Show", transform, _offset, _size);
        if (fast) {
            FastHint();
        }
        else {
            Hint();
        }
    }

    protected override void HandleHintComplete() {
        base.HandleHintComplete();
        if (technology != null) {
            CloseHint();
            // The technology's tree position overrides any page from the arguments, and the info
            // window opens 0.4 s after the arsenal window.
            pageIndex = BaseConfig<TechnologyTreePos, TechnologyTreePosFactory>.GetConfig(technology.Sid).unit;
            GetComponent<ArsenalBuildingLocation>().OpenWindow((ArsenalWindow.PageIndex)pageIndex);

            DelayTime(0.4f, (float f) => {
                UIManager.Instance.ShowWindow(WINDOW_DEF.TechnologyInfoWindow, technology);
            }, true);
        }
        else {
            if (pageIndex != -1) {
                GetComponent<ArsenalBuildingLocation>().OpenWindow((ArsenalWindow.PageIndex)pageIndex);
                CloseHint();
            }
            else {
                // With no page to open, the hint stays up for 3 seconds before closing.
                DelayTime(3f, (float f) => {
                    CloseHint();
                    return;
                }, true);
            }
        }

    }
}

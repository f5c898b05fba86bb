/*
 * Stores an arsenal's teching flag and copies it onto the current ArsenalAppearanceState while the
 * building is built or being built. After each switch to either appearance, the stored flag is
 * applied again so the new appearance matches it.
 */
using UnityEngine;

public class ArsenalAppearance : UpgradableBuildingAppearance
{
    protected bool _isTeching = false;
    public bool IsTeching
    {
        get { return _isTeching; }
        set
        {
            _isTeching = value;

            // In both the Built and Building states the current appearance is cast to
            // ArsenalAppearanceState. In any other state, setting true only logs an error, but the
            // value is still stored.
            if (_state == BuildState.Built)
            {
                (_uiCurrentAppearance as ArsenalAppearanceState).IsTeching = value;
            }
            else if (_state == BuildState.Building)
            {
                (_uiCurrentAppearance as ArsenalAppearanceState).IsTeching = value;
            }
            else if (_isTeching)
            {
                Debug.LogErrorFormat("Current status can not be recruited => state:{0}", _state);
            }
        }
    }

    protected override void SwitchBuilding()
    {
        // The base switch runs first so that _uiCurrentAppearance already refers to the new state
        // before the flag is copied onto it.
        base.SwitchBuilding();
        (_uiCurrentAppearance as ArsenalAppearanceState).IsTeching = _isTeching;
    }

    protected override void SwitchBuilt()
    {
        base.SwitchBuilt();
        (_uiCurrentAppearance as ArsenalAppearanceState).IsTeching = _isTeching;
    }
}

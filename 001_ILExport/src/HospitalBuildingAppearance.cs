/// <summary>
/// Hospital appearance that stores treating and wounded flags and forwards them to the current
/// appearance state, which it casts to HospitalBuildingAppearanceState. Flags set while the state
/// is neither Built nor Building are kept and applied again after SwitchBuilding or SwitchBuilt.
/// </summary>
public class HospitalBuildingAppearance : UpgradableBuildingAppearance
{
    protected bool _isTreating = false;
    protected bool _isWounded = false;
    public bool IsTreating
    {
        get { return _isTreating; }
        set
        {
            _isTreating = value;
            // In the Built and Building states the flag is forwarded. In any other state a true
            // value only logs an error, and a false value is stored silently.
            if (_state == BuildState.Built)
            {
                (_uiCurrentAppearance as HospitalBuildingAppearanceState).IsTreating = value;
            }
            else if (_state == BuildState.Building)
            {
                (_uiCurrentAppearance as HospitalBuildingAppearanceState).IsTreating = value;
            }
            else if (_isTreating)
            {
                UnityEngine.Debug.LogErrorFormat("Current status can not be IsTreating => state:{0}", _state);
            }
        }
    }
    public bool IsWounded
    {
        get { return _isWounded; }
        set
        {
            _isWounded = value;
            // While treating, only the field changes. The state object hides wounded effects
            // during treatment anyway, and a later switch pushes the stored value.
            if (!_isTreating)
            {
                if (_state == BuildState.Built)
                {
                    (_uiCurrentAppearance as HospitalBuildingAppearanceState).IsWounded = value;
                }
                else if (_state == BuildState.Building)
                {
                    (_uiCurrentAppearance as HospitalBuildingAppearanceState).IsWounded = value;
                }
                else if (_isWounded)
                {
                    UnityEngine.Debug.LogErrorFormat("Current status can not be IsWounded => state:{0}", _state);
                }
            }
        }
    }
    protected override void SwitchBuilding()
    {
        // After the base switch, whichever state object is current gets both stored flags, so it
        // matches this appearance.
        base.SwitchBuilding();
        (_uiCurrentAppearance as HospitalBuildingAppearanceState).IsTreating = _isTreating;
        (_uiCurrentAppearance as HospitalBuildingAppearanceState).IsWounded = _isWounded;
    }
    protected override void SwitchBuilt()
    {
        base.SwitchBuilt();
        (_uiCurrentAppearance as HospitalBuildingAppearanceState).IsTreating = _isTreating;
        (_uiCurrentAppearance as HospitalBuildingAppearanceState).IsWounded = _isWounded;
    }
}

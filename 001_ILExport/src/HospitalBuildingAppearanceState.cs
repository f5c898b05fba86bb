/*
 * Turns two serialized groups of effect objects on and off from a treating flag and a wounded
 * flag. Setting either flag recomputes both groups. Treatment effects follow the treating flag,
 * and wounded effects show only when wounded and not treating.
 */
using UnityEngine;

public class HospitalBuildingAppearanceState : BuildingAppearanceState
{
    [SerializeField]
    protected GameObject[] _uiTreatmentEffects;
    [SerializeField]
    protected GameObject[] _uiWoundedEffects;
    protected bool _isTreating = false;
    protected bool _isWounded = false;
    public bool IsTreating
    {
        get { return _isTreating; }
        set
        {
            _isTreating = value;
            UpdateEffectState();
        }
    }
    public bool IsWounded
    {
        get { return _isWounded; }
        set
        {
            _isWounded = value;
            UpdateEffectState();
        }
    }
    protected void UpdateEffectState()
    {
        for (int i = 0, iMax = _uiTreatmentEffects.Length; i < iMax; i++)
        {
            _uiTreatmentEffects[i].SetActive(_isTreating);
        }
        // For example, treating true and wounded true gives false here, so only the treatment
        // effects show.
        bool state = !_isTreating && _isWounded;
        for (int i = 0, iMax = _uiWoundedEffects.Length; i < iMax; i++)
        {
            _uiWoundedEffects[i].SetActive(state);
        }
    }
}

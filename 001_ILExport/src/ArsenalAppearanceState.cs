/*
 * Appearance state that shows the teching effects and hides the Zzz effect while teching is on,
 * and does the reverse when it is off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ArsenalAppearanceState : BuildingAppearanceState
{
    [SerializeField]
    protected GameObject[] _uiTechingEffects = null;

    [SerializeField]
    protected GameObject _uiZzzEffect = null;

    protected bool _isTeching = false;
    public bool IsTeching
    {
        get { return _isTeching; }
        set
        {
            _isTeching = value;
            // Null entries in the array are skipped, but the array itself must be assigned.
            for (int i = 0, iMax = _uiTechingEffects.Length; i < iMax; i++)
            {
                _uiTechingEffects[i]?.SetActive(_isTeching);
            }
            _uiZzzEffect?.SetActive(!_isTeching);
        }
    }

}

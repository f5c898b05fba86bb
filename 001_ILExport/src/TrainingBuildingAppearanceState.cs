/*
 * Shows recruiting activity on a building. Setting IsRecruiting turns every recruiting effect on
 * or off together and sets the Zzz effect to the opposite.
 */
using UnityEngine;

public class TrainingBuildingAppearanceState : BuildingAppearanceState
{
    [SerializeField]
    protected GameObject[] _uiRecruitingEffects = null;

    [SerializeField]
    protected GameObject _uiZzzEffect = null;

    protected bool _isRecruiting = false;


    public bool IsRecruiting
    {
        get
        {
            return _isRecruiting;
        }
        set
        {
            _isRecruiting = value;

            for (int i = 0, count = _uiRecruitingEffects.Length; i < count; i++)
            {
				_uiRecruitingEffects[i]?.SetActive(_isRecruiting);
            }

			_uiZzzEffect?.SetActive(!_isRecruiting);
        }
    }
}

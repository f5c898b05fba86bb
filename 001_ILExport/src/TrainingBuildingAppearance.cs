/*
 * Keeps a recruiting flag for a training building and pushes it to whichever
 * TrainingBuildingAppearanceState is current. The setter applies the flag in the Built and
 * Building states. SwitchBuilding and SwitchBuilt reapply the stored flag after the base switch,
 * so a freshly shown state matches it.
 */
using UnityEngine;

public class TrainingBuildingAppearance : UpgradableBuildingAppearance
{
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

            if (_state == BuildState.Built)
            {
                (_uiCurrentAppearance as TrainingBuildingAppearanceState).IsRecruiting = value;
            }
            else if (_state == BuildState.Building)
            {
                (_uiCurrentAppearance as TrainingBuildingAppearanceState).IsRecruiting = value;
            }
            else
            {
				// In any other state the flag is only stored: setting true logs an error, and
				// setting false is silent.
				if(_isRecruiting) Debug.LogErrorFormat("Current status can not be recruited => state:{0}", _state);
            }
        }
    }
    protected override void SwitchBuilding()
    {
        base.SwitchBuilding();
        (_uiCurrentAppearance as TrainingBuildingAppearanceState).IsRecruiting = _isRecruiting;
    }

    protected override void SwitchBuilt()
    {
        base.SwitchBuilt();
        (_uiCurrentAppearance as TrainingBuildingAppearanceState).IsRecruiting = _isRecruiting;
    }
}

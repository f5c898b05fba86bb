/*
 * Shows one building appearance at a time, made from one of four Inspector prefab templates chosen
 * by build state: locked, unlocked, under construction or built. The Jump methods switch state
 * directly. StartBuild and EndBuild also drive the construction effect on the current instance,
 * and EndBuild waits for the wooden frame to hide before switching to built. Each Switch method
 * destroys the current instance and creates one from the matching template unless that state is
 * already shown. OnEnable rebuilds the appearance for the stored state.
 */
using Core;
using UnityEngine;

public partial class UpgradableBuildingAppearance : BuildingAppearance
{
    /// <summary>
    /// Uninited is the starting state; OnEnable treats it like Unlocked and shows the unlocked
    /// template.
    /// </summary>
    protected enum BuildState : byte
    {
        Uninited = 0,
        Locked = 1,
        Unlocked = 2,
        Built = 3,
        Building = 4
    };

    [Header("Prefab模板-未解锁状态")]
    [SerializeField]
    protected BuildingAppearanceState _notBuiltAppearanceTemplate;
    [Header("Prefab模板-已解锁状态")]
    [SerializeField]
    protected BuildingAppearanceState _unlockedAppearanceTemplate;
    [Header("Prefab模板-建筑中的状态")]
    [SerializeField]
    protected BuildingAppearanceState _buildingAppearanceTemplate;
    [Header("Prefab模板-建筑完成的状态")]
    [SerializeField]
    protected BuildingAppearanceState _builtAppearanceTemplate;
    protected BuildingAppearanceState _uiCurrentAppearance;

    protected BuildState _state = BuildState.Uninited;

    public virtual bool IsLocked { get; set; }

    public void JumpLocked()
    {
        SwitchLocked();
    }

    public void JumpUnlocked()
    {
        SwitchUnlocked();
    }

    public void JumpBuilding()
    {
        SwitchBuilding();
        // Runs after SwitchBuilding, so the effect used is the one on the current
        // construction-state instance.
        _uiCurrentAppearance.GetComponent<BuildingBuildEffect>().JumpBuilding();
    }

    public void JumpBuilt()
    {
        SwitchBuilt();
    }

    /// <summary>
    /// Plays an unlock effect as a child of this object and destroys it when its animation ends;
    /// neither _state nor the appearance changes here.
    /// </summary>
    public void Unlock()
    {
        GameObject go = Instantiate(ResourceManager.Instance.LoadSync<GameObject>("UPrefabs/MainScene/Animations/BuildingUnlock/BuildingUnlockEff.prefab"), transform, false);
        go.GetComponent<MyAnimation>().OnAnimationEndEvent += delegate (MyAnimation ani, string name)
        {
            Destroy(ani.gameObject);
        };
    }

    public void StartBuild()
    {
        SwitchBuilding();
        _uiCurrentAppearance.GetComponent<BuildingBuildEffect>().StartBuild();
    }

    public void EndBuild()
    {
        // Outside the Building state, or with no instance, the appearance jumps straight to built;
        // with an instance that has no BuildingBuildEffect, nothing changes.
        if (_state == BuildState.Building && _uiCurrentAppearance != null)
        {
            BuildingBuildEffect effect = _uiCurrentAppearance.GetComponent<BuildingBuildEffect>();
            if (effect != null)
            {
                // The handler is attached before EndBuild, so the switch to built happens when the
                // effect raises OnWoodenFrameHideComplete.
                effect.OnWoodenFrameHideComplete += EndBuildComplete;
                effect.EndBuild();
            }
        }
        else
        {
            JumpBuilt();
        }
    }

    protected void EndBuildComplete()
    {
        JumpBuilt();
    }

    protected virtual void SwitchLocked()
    {
        // The switch is skipped only when the state already matches and an instance exists; a
        // matching state with no instance still gets one created.
        if (_state == BuildState.Locked && _uiCurrentAppearance != null)
        {
            return;
        }
        _state = BuildState.Locked;
        Destroy(ref _uiCurrentAppearance);
        Create(ref _uiCurrentAppearance, _notBuiltAppearanceTemplate);
    }

    protected virtual void SwitchUnlocked()
    {
        if (_state == BuildState.Unlocked && _uiCurrentAppearance != null)
        {
            return;
        }
        _state = BuildState.Unlocked;
        Destroy(ref _uiCurrentAppearance);
        Create(ref _uiCurrentAppearance, _unlockedAppearanceTemplate);
    }

    protected virtual void SwitchBuilding()
    {
        if (_state == BuildState.Building && _uiCurrentAppearance != null)
        {
            return;
        }
        _state = BuildState.Building;
        Destroy(ref _uiCurrentAppearance);
        Create(ref _uiCurrentAppearance, _buildingAppearanceTemplate);
    }

    protected virtual void SwitchBuilt()
    {
        if (_state == BuildState.Built && _uiCurrentAppearance != null)
        {
            return;
        }
        _state = BuildState.Built;
        Destroy(ref _uiCurrentAppearance);
        Create(ref _uiCurrentAppearance, _builtAppearanceTemplate);
    }
    protected void OnEnable()
    {
        // For states already shown with an instance, the Switch check keeps the instance; Building
        // still re-applies JumpBuilding on its effect.
        if(_state==BuildState.Building)
        { 
            JumpBuilding();
        }
        else if (_state == BuildState.Locked)
        {
            JumpLocked();
        }
        else if (_state == BuildState.Built)
        {
            JumpBuilt();
        }
        else
        {
            JumpUnlocked();
        }
    }
}

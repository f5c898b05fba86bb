/*
 * A selectable entry for one source building type in the build window. Setting Type loads that
 * type's config and fills the name and built-count labels. A click on the attached Clickable
 * raises OnTrySlected, and the owning window answers by setting Selected.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;

public class SourceBuildingBuildItem : MonoBehaviour
{
    [SerializeField]
    protected Text _uiBuildingName;
    [SerializeField]
    protected Text _uiBuildingCount;
    [SerializeField]
    protected GameObject _uiSelecteFrame;

    protected SourceBuildingType _type;
    public SourceBuildingType Type
    {
        get
        {
            return _type;
        }

        set
        {
            _type = value;
            UpdateState();
        }
    }

    protected System.Action<SourceBuildingBuildItem> _onTrySelected;
    public event System.Action<SourceBuildingBuildItem> OnTrySlected
    {
        // The handler is removed before it is added, so subscribing the same handler twice still
        // leaves only one copy.
        add
        {
            _onTrySelected -= value;
            _onTrySelected += value;
        }
        remove
        {
            _onTrySelected -= value;
        }
    }

    public bool Selected
    {
        // No separate flag is stored; the frame's active state is the selection state.
        get
        {
            return _uiSelecteFrame.activeSelf;
        }

        set
        {
            _uiSelecteFrame.SetActive(value);
        }
    }

    protected void Awake()
    {
        GetComponent<Clickable>().OnClick.AddListener(OnClick);
    }

    protected void UpdateState()
    {
        // The enum value is used directly as the config id.
        ushort id = (ushort)_type;
        var building = Core.BaseConfig<Building, BuildingFactory>.GetConfig(id) as SourceBuilding;
        // If the config is missing or is not a SourceBuilding, the labels keep their previous
        // text.
        if (building != null)
        { 
            _uiBuildingName.text = building.Name;
            _uiBuildingCount.text = Core.Language.Trans("##SourceBuildingBuild_Count", Player.Instance.City.GetSourceBuildingCount(id), AppCfg.SourceBuildingMaxCountPerType);
        }
    }

    protected void OnClick()
    {
        if (_onTrySelected != null) _onTrySelected(this);
    }
    
}

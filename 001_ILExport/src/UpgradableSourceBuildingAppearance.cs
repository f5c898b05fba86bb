/*
 * Wraps one UpgradableBuildingAppearance child chosen by source building type, and forwards
 * build-state calls and clicks to it. Setting Type to a new value destroys the current child and
 * instantiates the matching template, using the empty template for any type without its own case.
 * Setting the current value again creates the empty template only if there is no child yet. Clicks
 * on the child reach this object's _onClick through HandleClick.
 */
using Core;
using UnityEngine;

public class UpgradableSourceBuildingAppearance : BuildingAppearance
{
    [Header("Prefab模板-无建筑外观")]
    [SerializeField]
    protected UpgradableBuildingAppearance _emptyAppearanceTemplate;
    [Header("Prefab模板-伐木场外观")]
    [SerializeField]
    protected UpgradableBuildingAppearance _faMuChangAppearanceTemplate;
    [Header("Prefab模板-铁矿厂外观")]
    [SerializeField]
    protected UpgradableBuildingAppearance _tieKuangChangAppearanceTemplate;
    [Header("Prefab模板-铸币厂外观")]
    [SerializeField]
    protected UpgradableBuildingAppearance _zhuBiChangAppearanceTemplate;

    protected UpgradableBuildingAppearance _uiAppearance;
    protected SourceBuildingType _type;
    public SourceBuildingType Type
    {
        get { return _type; }
        set
        {
            if (_type != value)
            {
                _type = value;
                if (_uiAppearance != null)
                {
                    Destroy(_uiAppearance.gameObject);
                }
                switch (_type)
                {
                    case SourceBuildingType.FaMuChang:
                        _uiAppearance = Instantiate(_faMuChangAppearanceTemplate, transform, false);
                        break;
                    case SourceBuildingType.TieKuangChang:
                        _uiAppearance = Instantiate(_tieKuangChangAppearanceTemplate, transform, false);
                        break;
                    case SourceBuildingType.ZhuBiChang:
                        _uiAppearance = Instantiate(_zhuBiChangAppearanceTemplate, transform, false);
                        break;
                    default:
                        _uiAppearance = Instantiate(_emptyAppearanceTemplate, transform, false);
                        break;
                }
            }
            else if (_uiAppearance == null)
            {
                _uiAppearance = Instantiate(_emptyAppearanceTemplate, transform, false);
            }
            // Removing the handler before adding it keeps a single HandleClick subscription when
            // the setter runs again on the same child.
            _uiAppearance.OnClick -= HandleClick;
            _uiAppearance.OnClick += HandleClick;
        }
    }

    public override void HandleClick()
    {
        _onClick?.Invoke();
    }

    /// <summary>
    /// Returns this so the call can be chained, e.g. SetType(t).JumpBuilt().
    /// </summary>
    public UpgradableSourceBuildingAppearance SetType(SourceBuildingType value)
    {
        Type = value;
        return this;
    }

    public void JumpNotBuilt()
    {
        // Setting Empty first makes the locked state apply to the empty appearance, not to a
        // previous type's child.
        Type = SourceBuildingType.Empty;
        _uiAppearance?.JumpLocked();
    }

    public void JumpBuilding()
    {
        // The forwarding calls use ?. so they do nothing while no child exists.
        _uiAppearance?.JumpBuilding();
    }

    public void JumpBuilt()
    {
        _uiAppearance?.JumpBuilt();
    }

    public void StartBuild()
    {
        _uiAppearance?.StartBuild();
    }

    public void EndBuild()
    {
        _uiAppearance?.EndBuild();
    }
}

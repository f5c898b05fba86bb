/*
 * Lets a function building of a set BuildingType respond to clicks. A click closes any hint on the
 * same object and asks the main scene to prepare opening this building, passing its size and
 * offset. When the focus-complete handler reports this same type, the building's window opens.
 */
using UnityEngine;
using Core;

public class FunctionBuildingLocation : BuildingLocation
{    
    [SerializeField]
    protected BuildingType _type = BuildingType.ShiZhengTing;
    public BuildingType Type
    {
        get { return _type; }
    }

    protected override void Start()
    {
        base.Start();
        AddLabel((byte)_type, Player.Instance.City.GetFuncBuilding(_type));
    }

    public override void OnClick()
    {
        GetComponent<HintEmlent>()?.CloseHint();
        BuildingFocusArgments focusArgments = GetComponent<BuildingFocusArgments>();
        CMDCenter.DispatchCmd("MainScene_PreOpenBuilding", new BuildingOpenArgment(_type, 0, transform.position, focusArgments.Size, focusArgments.Offset));
    }

    protected override void HandleBuildingFoucsComplete(BuildingType buildingType, byte locNumber)
    {
        if (buildingType == _type)
        {
            OpenWindow();
        }
    }
}

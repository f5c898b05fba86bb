/*
 * Immutable argument for the fast-hint zoom command: a flow ID sent back on completion, plus the
 * building's world position, size and offset used to frame it.
 */
using UnityEngine;

public class BuildingFastHintArgment
{
    public int FlowID { get; private set; }
    public Vector3 BuildingWorldPosition { get; private set; }
    public Vector2 BuildingSize { get; private set; }
    public Vector2 BuildingOffset { get; private set; }

    public BuildingFastHintArgment(int flowID, Vector3 buildingWorldPosition, Vector2 buildingSize, Vector2 buildingOffset)
    {
        FlowID = flowID;
        BuildingWorldPosition = buildingWorldPosition;
        BuildingSize = buildingSize;
        BuildingOffset = buildingOffset;
    }
}

/*
 * Immutable argument for opening a building: type and location number identify it, position, size
 * and offset drive the framing, and the two speeds pace the move.
 */
using System;
using UnityEngine;

public class BuildingOpenArgment
{
    public BuildingType Type { get; private set; }
    public byte LocNumber { get; private set; }
    public Vector3 BuildingWorldPosition { get; private set; }
    public Vector2 BuildingSize { get; private set; }
    public Vector2 BuildingOffset { get; private set; }
    public float SpeedOfPerPixel { get; private set; }
    public float ScaleSpeed { get; private set; }

    /// <summary>
    /// When omitted, the speeds default to 0.0005 per pixel and 0.25 for scaling; they are kept so
    /// the later zoom back out reuses them.
    /// </summary>
    public BuildingOpenArgment(BuildingType type, byte locNumber, Vector3 buildingWorldPosition, Vector2 buildingSize, Vector2 buildingOffset, float speedOfPerPixel = 0.0005f, float scaleSpeed = 0.25f)
    {
        Type = type;
        LocNumber = locNumber;
        BuildingWorldPosition = buildingWorldPosition;
        BuildingSize = buildingSize;
        BuildingOffset = buildingOffset;
        SpeedOfPerPixel = speedOfPerPixel;
        ScaleSpeed = scaleSpeed;
    }
}

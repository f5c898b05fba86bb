/*
 * Extends the base hint arguments with two speed settings, a per-pixel speed defaulting to 0.001
 * and a scale speed defaulting to 0.5; both are fixed at construction.
 */
using Core;
using UnityEngine;

/// <summary>
/// 建筑升级合并参数
/// </summary>
public class BuildingHintArgment : BuildingFastHintArgment
{
	public float SpeedOfPerPixel { get; private set; }
	public float ScaleSpeed { get; private set; }
	public BuildingHintArgment(int flowID, Vector3 buildingWorldPosition, Vector2 buildingSize, Vector2 buildingOffset, float speedOfPerPixel = 0.001f, float scaleSpeed = 0.5f)
	:base(flowID, buildingWorldPosition, buildingSize, buildingOffset)
	{ 
		SpeedOfPerPixel = speedOfPerPixel;
		ScaleSpeed = scaleSpeed;
	}
}

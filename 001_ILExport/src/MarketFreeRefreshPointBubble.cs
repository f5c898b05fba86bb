/*
 * Empty component type; MarketBuildingLocation uses it to find the bubble prefab.
 */
using UnityEngine;

public class MarketFreeRefreshPointBubble : MonoBehaviour
{
}
